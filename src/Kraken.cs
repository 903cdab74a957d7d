/*
 * Runs the Kraken boss: a scripted entrance, then a side-to-side patrol while a
 * KrakenProjectileEmitter plays the attacks. Until IntroMove brings the sprite down into place,
 * Update does nothing else. After that, each frame reads the emitter's stop flag and checks the
 * health threshold for phase 2. AttackAI then hands the emitter a new move number when allowed,
 * and the emitter is kept just below the boss. The emitter owns the timing of every attack. The
 * boss only reacts when the emitter reports an attack nearly over, fully over, or wants the boss
 * held still.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SFML.Graphics;
using SFML.System;

internal class Kraken : Boss
{
    private Random rnd;

    private Stopwatch atkSW;

    private List<string> _attackPatterns;

    private int[] preEnrageAttackOdds;
    private int[] postEnrageAttackOdds;

    bool _attackIsFinished;

    int currentPhase;

    bool stopKraken;

    int attackMove;

    bool initiateFight;

    public Kraken(int health, int damage, int score, Sprite bossSprite, Texture _projectileTexture, int _projectileAnimationLength, int _projectileInterval, float colSizeX, float colSizeY, int tilingX, int tilingY) 
        : base(health, damage, score, bossSprite, _projectileTexture, _projectileAnimationLength, _projectileInterval, colSizeX, colSizeY, tilingX, tilingY)
    {

    }

    public override void Initialize()
    {
        base.Initialize();

        attackMove = 0;

        _attackPatterns = new List<string> { "Super Target-Spray", "TornadoSpawn", "Krakenwhip", "Jelly-Swarm", "Furious Bullethell" };

        _attackIsFinished = true;

        currentPhase = 1;

        rnd = new Random();

        atkSW = new Stopwatch();
        atkSW.Start();

        moveVector = new Vector2f(0f, 1f);

        spawnJellyswarm = false;

        initiateFight = true;

        // Starts 300 units above the line where IntroMove hands over, so the boss slides in from
        // off screen. The texture rect is cut down to the first of tilingX by tilingY frames, and
        // the origin is centred on that frame.
        _bossSprite.Position = new Vector2f(0, -windowSizeY / 2 - 300);
        _bossSprite.TextureRect = new IntRect(0, 0, _bossSprite.TextureRect.Width / tilingX, _bossSprite.TextureRect.Height / tilingY);
        _bossSprite.Origin = new Vector2f(_bossSprite.TextureRect.Width / 2, _bossSprite.TextureRect.Height / 2);

        projectileEmitter = new KrakenProjectileEmitter(_target, projectileTexture, projectileAnimationLength, projectileInterval);
        projectileEmitter.Initialize();

        // Moves are drawn by uniform index, so repeated entries weight a move. Phase 1 gives moves
        // 0 to 3 a quarter each. Phase 2 gives move 4 four chances in eleven, moves 0, 1 and 2 two
        // each, and move 3 one.
        preEnrageAttackOdds = new int[4] { 0, 1, 2, 3 };
        postEnrageAttackOdds = new int[11] { 0, 0, 1, 1, 2, 2, 3, 4, 4, 4, 4 };
    }

    public override void Update(float deltaTime)
    {
        if (initiateFight)
        {
            Animate(deltaTime);

            IntroMove(deltaTime);
        }
        else
        {
            // Cleared every frame, so spawnJellyswarm is true only for the single frame in which
            // AttackAI picks move 3.
            spawnJellyswarm = false;

            CheckForJellyswarm();
            
            CheckForEnrage();
        
            AttackAI();
            
            base.Update(deltaTime);
            
            // Projectiles leave from 150 units below the boss centre.
            projectileEmitter.SetPosition(_bossSprite.Position + new Vector2f(0f, 150f));
            projectileEmitter.Update(deltaTime);
            projectileEmitter.SetTarget(_target);
        }
    }

    public override void Draw(RenderWindow window)
    {
        base.Draw(window);

        if (!initiateFight)
        {
            projectileEmitter.Draw(window);
        }
    }

    private void IntroMove(float deltaTime)
    {
        moveVector = new Vector2f(0f, 1f);

        _bossSprite.Position += moveVector * deltaTime * moveSpeed;

        // Example: with windowSizeY 1080 the boss starts at -840 and hands over once past -340.
        // The patrol then begins to the right at half moveSpeed.
        if (_bossSprite.Position.Y > -windowSizeY / 2 + 200)
        {
            moveVector = new Vector2f(0.5f, 0f);
            initiateFight = false;
        }
    }

    public override void Move(float deltaTime)
    {
        if (!stopKraken)
        {
            _bossSprite.Position += moveVector * deltaTime * moveSpeed;

            // Turns back only after passing plus or minus windowSizeX/10, for example 192 for a
            // 1920 wide window.
            if (_bossSprite.Position.X > windowSizeX / 10)
            {
                moveVector = new Vector2f(-0.5f, 0f);
            }
            else if (_bossSprite.Position.X < -windowSizeX / 10)
            {
                moveVector = new Vector2f(0.5f, 0f);
            }
        }
    }

    private void AttackAI()
    {
        // The emitter raises this flag after the last wave of a move but before the move ends.
        // Clearing it at once makes this animation change happen only once per attack.
        if(projectileEmitter.GetNearlyAttackFinished() && currentPhase == 1)
        {
            m_currentAnimation = BossAnimations.Idle;

            projectileEmitter.SetNearlyAttackFinished();
        }
        else if(projectileEmitter.GetNearlyAttackFinished() && currentPhase == 2)
        { 
            m_currentAnimation = BossAnimations.Enraged;

            projectileEmitter.SetNearlyAttackFinished();
        }
        
        
        _attackIsFinished = projectileEmitter.GetAttackFinished();

        // A new move starts only when the emitter reports finished and projectileInterval ms have
        // passed since the last pick. The emitter's finished flag stays up until its ResetAttack
        // runs, so restarting atkSW is also what keeps a move from being picked twice before then.
        if (atkSW.ElapsedMilliseconds > projectileInterval && _attackIsFinished)
        {
            if (currentPhase == 1)
            {
                var randomIndex = rnd.Next(0, preEnrageAttackOdds.Length);

                attackMove = preEnrageAttackOdds[randomIndex];
            }
            else
            {
                var randomIndex = rnd.Next(0, postEnrageAttackOdds.Length);

                attackMove = postEnrageAttackOdds[randomIndex];
            }

            if(attackMove == 3)
            {
                spawnJellyswarm = true;
            }

            projectileEmitter.SetAttackMove(attackMove);

            // Steps the animation two entries further along BossAnimations from whatever value is
            // current, such as Idle or Enraged.
            m_currentAnimation += 2;

            atkSW.Restart();
        }
    }

    private void CheckForEnrage()
    {
        // The currentPhase check makes this happen only once: damage goes up by 300 and speed by a
        // factor of 1.3.
        if (_health < 200000 && currentPhase == 1)
        {
            currentPhase++;

            _damage += 300;
            moveSpeed *= 1.3f;

            m_currentAnimation = BossAnimations.Enraged;
        }
    }

    private void CheckForJellyswarm()
    {
        // Mirrors the emitter's stopBoss every frame. Move 3 holds it up for about 4000 ms, and
        // Move does nothing while it is set.
        if (projectileEmitter.GetStopBoss())
        {
            stopKraken = true;
        }
        else
        {
            stopKraken = false;
        }
    }
}
