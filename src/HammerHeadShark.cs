/*
 * Drives a boss that first slides down from above the screen and then, each frame, checks for
 * enrage, picks a random attack number, runs the base animation and movement, and steers its own
 * ram dives. The attack number is handed to the projectile emitter, which fires the matching
 * bullet pattern and reports when it is finished, so that AttackAI can choose again. Eye positions
 * are recomputed every frame and passed to the emitter so bullets leave from the eyes. Below 15000
 * health a second phase begins, with different attack odds, more damage and faster movement.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using SFML.Window;
using SFML.System;
using SFML.Graphics;
using SFML.Audio;

class HammerHeadShark : Boss
{
    private Vector2f _leftEyePos;
    private Vector2f _rightEyePos;
    private Random rnd;
    private Stopwatch atkSW;
    /// <summary>
    /// Labels listed in attack-number order, index 0 to 4; the selection logic works with the
    /// numbers.
    /// </summary>
    private List<string> _attackPatterns;
    /// <summary>
    /// Entries are drawn uniformly by index, so listing a number more than once raises its odds.
    /// </summary>
    private int[] preEnrageAttackOdds;
    private int[] postEnrageAttackOdds;
    private bool _attackIsFinished;
    /// <summary>
    /// 1 before enrage and 2 after it; CheckForEnrage changes it only once.
    /// </summary>
    private int currentPhase;
    private int attackMove;
    private bool ramRecovery;
    /// <summary>
    /// Set once a dive has started, so the slow wind-up branch stops overriding the movement.
    /// </summary>
    private bool midRam;
    /// <summary>
    /// Dives completed in the current enraged ram; the recovery branch waits until this reaches 3.
    /// </summary>
    private int ramCount;
    private bool ramAnimationSet;
    /// <summary>
    /// True during the entry slide, while Update skips all fight logic until IntroMove clears it.
    /// </summary>
    private bool initiateFight;


    public HammerHeadShark(int health, int damage, int score, Sprite bossSprite, Texture _projectileTexture, int _projectileAnimationLength, int _projectileInterval, float colSizeX, float colSizeY) : base(health, damage, score, bossSprite, _projectileTexture, _projectileAnimationLength, _projectileInterval, colSizeX, colSizeY)
    {}

    public override void Initialize()
    {
        base.Initialize();
        this.attackMove = 0;
        this._attackPatterns =  new List<string>(){"Circular Bullets", 
                                        "Interval Targetshots", 
                                        "Ram down",
                                        "Wave-Spray",
                                        "Evolved Ram down"};
        this._attackIsFinished = true;
        this.currentPhase = 1;
        this.ramRecovery = false;
        this.midRam = false;
        this.ramCount = 0;
        this.ramAnimationSet = false;
        this.rnd = new Random();
        this.atkSW = new Stopwatch();
        this.atkSW.Start();
        this.initiateFight = true;
        //setup boss sprite
        _bossSprite.Position = new Vector2f(0f, -windowSizeY/2 - 200);
        // Cuts the full sheet down to one frame, which Animate then uses as the frame size. For
        // example, a 2000 x 1600 sheet with 8 x 8 tiles gives a 250 x 200 frame.
        _bossSprite.TextureRect = new IntRect(0, 0, _bossSprite.TextureRect.Width/this.tilingX, _bossSprite.TextureRect.Height/this.tilingY); 
        // A centred origin makes Position the sprite's centre, which the collision box, the eye
        // offsets and the ram bounds all assume.
        _bossSprite.Origin = new Vector2f(_bossSprite.TextureRect.Width/2, _bossSprite.TextureRect.Height/2);        
        
        // Replaces the emitter built by base.Initialize with the shark's pattern emitter. The eye
        // positions passed here are overwritten every frame through SetBossEyePosition.
        this.projectileEmitter = new HammerHeadSharkProjectileEmitter(this._target, this.projectileTexture, this.projectileAnimationLength, this.projectileInterval, this._leftEyePos, this._rightEyePos);	
        this.projectileEmitter.Initialize();
        
        //set attack chances
        this.preEnrageAttackOdds = new int[] {
            0,
            1,
            2
        };

        // Phase 2 odds: 0 is 2/9, 1 is 1/9, wave-spray 3 is 3/9 and the enraged ram 4 is 3/9. The
        // plain ram (2) never appears here.
        this.postEnrageAttackOdds = new int[] {
            0,
            0,
            1,
            3,
            3,
            3,
            4,
            4,
            4
        };
        
        
    }

    public override void Update(float deltaTime)
    {
        // During the intro only the animation and the slide run, so no attacks, collision updates
        // or projectiles happen yet.
        if(this.initiateFight)
        {
            Animate(deltaTime);
            IntroMove(deltaTime);
            return;
        }

        // Enrage is checked before AttackAI, so a pick made in the enrage frame already uses the
        // phase-2 odds.
        CheckForEnrage();
        AttackAI();
        base.Update(deltaTime);

        // Ram steering runs after base.Update has moved the sprite, so the vector it sets takes
        // effect in the next frame's Move.
        if(this.attackMove == 2)
        RamAttack();
        else if(this.attackMove == 4)
        EnragedRamAttack();

        // The eyes must be recomputed before they are handed to the emitter, or the bullets would
        // leave from the previous frame's position.
        EyePositionUpdate();
        //update projectile emitter stats
        this.projectileEmitter.SetBossEyePosition(this._leftEyePos, this._rightEyePos);
        this.projectileEmitter.SetPosition(_bossSprite.Position);
		this.projectileEmitter.Update(deltaTime);
        this.projectileEmitter.SetTarget(this._target);
    }

    public override void Draw(RenderWindow window)
    {
        base.Draw(window);
        if(!this.initiateFight)
        {
            this.projectileEmitter.Draw(window);
        }
    }
   
    /// <summary>
    /// The eyes sit to either side of the centre and a third of a frame lower. For a 250 x 200
    /// frame this is X ± 100 and Y + 66, since the height division is done on integers.
    /// </summary>
    private void EyePositionUpdate()
    {
        this._leftEyePos = new Vector2f(_bossSprite.Position.X - _bossSprite.TextureRect.Width / 2.5f, _bossSprite.Position.Y + _bossSprite.TextureRect.Height / 3 );
        this._rightEyePos = new Vector2f(_bossSprite.Position.X + _bossSprite.TextureRect.Width / 2.5f, _bossSprite.Position.Y + _bossSprite.TextureRect.Height / 3);      
    }

    private void IntroMove(float deltaTime)
    {
        this.moveVector = new Vector2f(0f, 1f);
        _bossSprite.Position += this.moveVector * deltaTime * this.moveSpeed;
        // The slide ends at -450 + 200 = -250. The boss then begins patrolling rightwards and the
        // fight starts.
        if(_bossSprite.Position.Y > -this.windowSizeY/2 + 200)
        {
            this.moveVector = new Vector2f(1f, 0f);
            this.initiateFight = false;
        }

    }
    
    /// <summary>
    /// A new attack is chosen only when the emitter reports that its last pattern ended and
    /// projectileInterval milliseconds have passed since the previous pick. The emitter starts out
    /// reporting finished, so the first pick waits only on the interval.
    /// </summary>
    private void AttackAI()
    {
        this._attackIsFinished = this.projectileEmitter.GetAttackFinished();

        if(atkSW.ElapsedMilliseconds > this.projectileInterval && this._attackIsFinished == true)
        {
            if(this.currentPhase == 1)
            {
                int randIndx = rnd.Next(0, this.preEnrageAttackOdds.Length);
                this.attackMove = this.preEnrageAttackOdds[randIndx];
            }
            else
            {
                int randIndx = rnd.Next(0, this.postEnrageAttackOdds.Length);
                this.attackMove = this.postEnrageAttackOdds[randIndx];

            }
            
            // Clearing the ram state lets the next ram start again from its wind-up branch.
            this.midRam = false;
            this.ramCount = 0;
            this.projectileEmitter.SetAttackMove(this.attackMove);
            atkSW.Restart();
        }

    }


    /// <summary>
    /// The branches are checked in order. Without midRam set, the boss rises slowly at -0.5 with
    /// the Attack01 row. Once it is above the top line (-450 + frame height / 2) it dives at 5
    /// times moveSpeed. Past the bottom line it climbs at -2. At -250 it turns to patrol and goes
    /// back to Idle. This order holds while the frame is under 400 px tall; for example, a 200 px
    /// frame puts the top line at -350, above -250, so recovery ends before the dive branch can
    /// fire again.
    /// </summary>
    private void RamAttack()
    {
        if(_bossSprite.Position.Y < -this.windowSizeY/2 + this._bossSprite.TextureRect.Height/2 )
        {
            this.moveVector = new Vector2f(0, 5f);
            this.midRam = true;
            this.ramAnimationSet = false;
        }
        else if (_bossSprite.Position.Y > this.windowSizeY/2 - this._bossSprite.TextureRect.Height/2 && this.ramRecovery == false)
        {
            this.moveVector = new Vector2f(0, -2f);
            this.ramRecovery = true;
        }
        else if (_bossSprite.Position.Y < -this.windowSizeY/2 + 200 && this.ramRecovery == true)
        {
            this.moveVector = new Vector2f(-1, 0f);
            this.ramRecovery = false;
            this.m_currentAnimation = BossAnimations.Idle;
        }
        else if(this.midRam == false && this.attackMove == 2)
        {
            this.moveVector = new Vector2f(0, -.5f);
            if(this.ramAnimationSet == false)
            {
                this.m_currentAnimation = BossAnimations.Attack01;
                this.ramAnimationSet = true;
            }

        }
    }

    /// <summary>
    /// Works like RamAttack but faster, and with up to three dives. The first two climbs pass -250
    /// without ramRecovery set and go on above the top line to dive again. The third dive sets
    /// ramRecovery, so that climb stops at -250 and returns to the Enraged row.
    /// </summary>
    private void EnragedRamAttack()
    {

        if(_bossSprite.Position.Y < -this.windowSizeY/2 + this._bossSprite.TextureRect.Height/2 && this.ramCount < 3)
        {
            this.moveVector = new Vector2f(0, 15f);
            this.ramCount += 1;
            this.midRam = true;
            this.ramAnimationSet = false;
        }
        else if (_bossSprite.Position.Y > this.windowSizeY/2 - this._bossSprite.TextureRect.Height/2 && this.ramRecovery == false && this.ramCount < 4)
        {
            this.moveVector = new Vector2f(0, -6f);
            // Only the climb after the third dive counts as recovery; earlier climbs lead into
            // another dive.
            if(this.ramCount == 3)
            {
                this.ramRecovery = true;
            }
            
        }
        else if (_bossSprite.Position.Y < -this.windowSizeY/2 + 200 && this.ramRecovery == true && this.ramCount == 3)
        {
            this.moveVector = new Vector2f(-1, 0f);
            this.ramRecovery = false;
            this.m_currentAnimation = BossAnimations.Enraged;
        }
        else if(this.midRam == false && this.attackMove == 4)
        {
            this.moveVector = new Vector2f(0, -1f);
            if(this.ramAnimationSet == false)
            {
                this.m_currentAnimation = BossAnimations.EnragedAttack01;
                this.ramAnimationSet = true;
            }
            
        }

    }

    /// <summary>
    /// The currentPhase check makes this fire once. For example, at 14999 health, damage gains 200
    /// and speed goes from 150 to 195.
    /// </summary>
    private void CheckForEnrage()
    {
        if(this._health < 15000 && this.currentPhase == 1)
        {
            this.currentPhase += 1;
            this._damage += 200;
            this.moveSpeed *= 1.3f;
            this.m_currentAnimation = BossAnimations.Enraged;
        }

    }
}
