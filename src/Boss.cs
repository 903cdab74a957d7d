/*
 * Runs a boss enemy's per-frame behaviour: Update moves through sprite-sheet animation, horizontal
 * patrol movement, the hit-flash timer and the collision rectangle, in that order, and Draw
 * renders the sprite and its collision box. DamageBoss lowers health, switches the animation row
 * to its damaged variant and restarts a stopwatch. BossDamaged switches the row back once 200 ms
 * have passed. Initialize must run before Update, because it creates the stopwatch and the
 * projectile emitter and sets the window size, speed and starting animation. Subclasses override
 * Initialize, Update and Move and reuse the protected fields.
 */
using System.Diagnostics;
using SFML.Window;
using SFML.System;
using SFML.Graphics;
using SFML.Audio;

class Boss : GameObject
    {
    /// <summary>
    /// Each value is a sprite-sheet row, and Animate uses its integer value as the row index. Each
    /// even value is a normal row and the odd value after it is the damaged version.
    /// GetNextAnimation and GetPreviousAnimation rely on this pairing by adding or subtracting 1.
    /// </summary>
    public enum BossAnimations
    {
        Idle,
        IdleDamaged,
        Attack01,
        Attack01Damaged,
        Enraged,
        EnragedDamaged,
        EnragedAttack01,
        EnragedAttack01Damaged
    }
    protected Sprite _bossSprite;
    protected int _health;
    protected int _damage;
    private int _score;
    protected EnemyProjectileEmitter projectileEmitter;
    private IntRect collisionRect;
    protected Vector2f moveVector;
    protected BossAnimations m_currentAnimation;
    /// <summary>
    /// Times the damage flash: DamageBoss restarts it and BossDamaged stops it.
    /// </summary>
    private Stopwatch sw;
    protected Vector2f _target;
    protected Texture projectileTexture;
    protected int projectileAnimationLength;
    protected int projectileInterval;
    protected float moveSpeed;
    private int animationFrame;
    private float animationSpeed;
    /// <summary>
    /// Counts frames, not seconds, because deltaTime is scaled by animationSpeed before it is
    /// added.
    /// </summary>
    private float animationTime;
    private int animationPosX;
    private int animationPosY;
    protected int windowSizeX;
    protected int windowSizeY;
    /// <summary>
    /// Frames per sheet row; Animate wraps the frame index at this count.
    /// </summary>
    protected int tilingX;
    protected int tilingY;
    protected bool spawnJellyswarm;
    /// <summary>
    /// Divisors for the collision box, so a value of 2 makes the box half the sprite's size on that
    /// axis.
    /// </summary>
    float _colSizeX;
    float _colSizeY;
    private bool bossDamaged;

    public Boss(int health, int damage, int score, Sprite bossSprite, Texture _projectileTexture, int _projectileAnimationLength, int _projectileInterval, float colSizeX = 1f, float colSizeY = 1f, int _tilingX = 8, int _tilingY = 8)
    {
        this._health = health;
        this._damage = damage;
        this._score = score;
        this._bossSprite = bossSprite;
        this._colSizeX = colSizeX;
        this._colSizeY = colSizeY;
        this.projectileTexture = _projectileTexture;
        this.projectileAnimationLength = _projectileAnimationLength;
        this.projectileInterval = _projectileInterval;
        this.tilingX = _tilingX;
        this.tilingY = _tilingY;
    }

    /// <summary>
    /// The window size is fixed here rather than read from the window, and Move and the subclass
    /// bounds use these values. The emitter is built here, so the projectile settings must already
    /// be stored by the constructor.
    /// </summary>
    public override void Initialize()
    {
        this.windowSizeX = 600;
        this.windowSizeY = 900;
        this.moveSpeed = 150f;
        this.animationSpeed = 9f;
        this.moveVector = new Vector2f(1f, 0f);
        this.m_currentAnimation = BossAnimations.Idle;
        this.bossDamaged = false;
        this.spawnJellyswarm = false;
        this.sw = new Stopwatch();
        this.projectileEmitter = new EnemyProjectileEmitter(this._target, this.projectileTexture, this.projectileAnimationLength, this.projectileInterval, 200f);	
        this.projectileEmitter.Initialize();	
    }

    public override void Update(float deltaTime)
    {
        Animate(deltaTime);
        Move(deltaTime);
        BossDamaged();
        UpdateCollision();
    }

    public override void Draw(RenderWindow window)
    {
        window.Draw(_bossSprite);
        DrawObjects.DrawCollisionRect(_bossSprite.Position, collisionRect, Color.Green, window);
    }

    /// <summary>
    /// Assumes TextureRect already holds the size of one frame. For example, at speed 9 with
    /// animationTime at 10.3, the frame is 10 % 8 = 2, giving x = 2 * width. The row is the enum
    /// value times the height, so Attack01Damaged (3) reads the fourth row.
    /// </summary>
    public void Animate(float deltaTime)
    {
        this.animationTime += deltaTime * this.animationSpeed;
        this.animationFrame = (int)this.animationTime % this.tilingX;
        this.animationPosX = this.animationFrame * _bossSprite.TextureRect.Width;
        this.animationPosY = (int)this.m_currentAnimation * _bossSprite.TextureRect.Height;
        _bossSprite.TextureRect = new IntRect(this.animationPosX, this.animationPosY, _bossSprite.TextureRect.Width, _bossSprite.TextureRect.Height); 
    }

    /// <summary>
    /// The bounds use integer division: 600 / 3 = 200. The boss moves at 150 px/s and reverses once
    /// X passes 200 or drops below -200, so X overshoots slightly by the last frame's step.
    /// </summary>
    public virtual void Move(float deltaTime)
    {
        _bossSprite.Position += this.moveVector * deltaTime * this.moveSpeed;
        if(_bossSprite.Position.X > this.windowSizeX/3)
        {
            this.moveVector = new Vector2f(-1f, 0f);
        }
        else if(_bossSprite.Position.X < -this.windowSizeX/3)
        {
            this.moveVector = new Vector2f(1f, 0f);
        }
    }
    
    /// <summary>
    /// Each hit restarts the stopwatch, so hits less than 200 ms apart keep the damaged row
    /// showing. Health is not clamped here and can drop below zero.
    /// </summary>
    public void DamageBoss(int playerDamage)
    {
        this._health -= playerDamage;
        this.sw.Restart();
        this.m_currentAnimation = this.GetNextAnimation(this.m_currentAnimation); 
        this.bossDamaged = true;
    }

    /// <summary>
    /// Maps a normal row to its damaged row, for example Attack01 (2) to Attack01Damaged (3). A row
    /// that is already damaged comes back unchanged, so a second hit cannot step into the next
    /// animation.
    /// </summary>
    private BossAnimations GetNextAnimation(BossAnimations currentAnimation)
    {
        if(currentAnimation == BossAnimations.Idle || currentAnimation == BossAnimations.Attack01 ||
         currentAnimation == BossAnimations.Enraged || currentAnimation == BossAnimations.EnragedAttack01)
        {
            return currentAnimation + 1;
        }
        
        return currentAnimation;
        
    } 
    /// <summary>
    /// The inverse of GetNextAnimation: EnragedDamaged (5) returns to Enraged (4), and a normal row
    /// is left unchanged.
    /// </summary>
    private BossAnimations GetPreviousAnimation(BossAnimations currentAnimation)
    {
        if(currentAnimation == BossAnimations.IdleDamaged || currentAnimation == BossAnimations.Attack01Damaged ||
         currentAnimation == BossAnimations.EnragedDamaged || currentAnimation == BossAnimations.EnragedAttack01Damaged)
        {
            return currentAnimation - 1;
        }
        
        return currentAnimation;
        
    } 

    /// <summary>
    /// Called every Update, but it only acts while bossDamaged is set. Reset stops the stopwatch
    /// and zeroes it, so it stays at 0 until the next hit restarts it.
    /// </summary>
    public void BossDamaged()
    {
        if(this.sw.ElapsedMilliseconds > 200 && this.bossDamaged == true)
        {
            this.bossDamaged = false;
            this.m_currentAnimation = this.GetPreviousAnimation(this.m_currentAnimation); 
            this.sw.Reset();
        }

    }

    /// <summary>
    /// The box is centred on Position and scaled by the divisors. For example, bounds of 200 x 160
    /// with divisors of 2 give a 100 x 80 box whose left edge is X - 50 and top edge is Y - 40.
    /// Each part is truncated to an int separately.
    /// </summary>
    public void UpdateCollision()
    {
        this.collisionRect = new IntRect((int)_bossSprite.Position.X - (int)(_bossSprite.GetGlobalBounds().Width / 2f / _colSizeX), 
                                        (int)_bossSprite.Position.Y - (int)(_bossSprite.GetGlobalBounds().Height / 2f / _colSizeY),  
                                        (int)(_bossSprite.GetGlobalBounds().Width  / _colSizeX ), 
                                        (int)(_bossSprite.GetGlobalBounds().Height / _colSizeY));
    }

    public Vector2f GetPosition()
    {
        return _bossSprite.Position;
    }
    
    public int GetScore()
    {
        return this._score;
    }

    public void SetTarget(Vector2f target)
    {
        this._target = target;
    }

    public Sprite GetSprite()
    {
        return this._bossSprite;
    }

    public bool GetSpawnJellyswarm()
    {
        return this.spawnJellyswarm;
    }

    public EnemyProjectileEmitter GetProjectileEmitter()
    {
        return this.projectileEmitter;
    }

    public IntRect GetCollisionRect()
    {
        return this.collisionRect;
    }

    public int GetHealth()
    {
        return this._health;
    }

    public int GetDamage()
    {
        return this._damage;
    }

}
