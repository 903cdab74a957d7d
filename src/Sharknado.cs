/*
 * Runs the Sharknado boss: a scripted entrance, then a looping path around the screen while a
 * SharknadoProjectileEmitter plays the attacks. After IntroMove lowers the sprite into place, each
 * frame checks the phase 2 threshold and reads the emitter's stop flag. AttackAI then hands over a
 * new move number once the emitter reports finished. Finally the animation, movement, damage and
 * collision steps run, and the emitter is kept on the boss centre.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SFML.Graphics;
using SFML.System;

internal class Sharknado : Boss
{
    private Random rnd;

    private Stopwatch atkSW;

    private List<string> _attackPatterns;

    private int[] preEnrageAttackOdds;
    private int[] postEnrageAttackOdds;

    bool _attackIsFinished;

    int currentPhase;

    int attackMove;

    bool initiateFight;

    bool stopSharknado;

    /// <summary>
    /// One flag per turn of the path in Move. Each is set when its turn is taken, so it fires once
    /// per loop, and all four are cleared when the loop restarts.
    /// </summary>
    bool moveLeft;
    bool moveBottomMiddle;
    bool moveMiddleRight;
    bool moveBackToStart;

    public Sharknado(int health, int damage, int score, Sprite bossSprite, Texture _projectileTexture, int _projectileAnimationLength, int _projectileInterval, float colSizeX, float colSizeY, int tilingX, int tilingY) 
        : base(health, damage, score, bossSprite, _projectileTexture, _projectileAnimationLength, _projectileInterval, colSizeX, colSizeY, tilingX, tilingY)
    {

    }

    public override void Initialize()
    {
        base.Initialize();

        attackMove = 0;

        _attackPatterns = new List<string>{ "Shoot sharks", "Spiral Shots", "Omegablaster"};

        _attackIsFinished = true;

        currentPhase = 1;

        rnd = new Random();

        atkSW = new Stopwatch();
        atkSW.Start();

        moveVector = new Vector2f(0f, 1f);

        moveLeft = false;
        moveBottomMiddle = false;
        moveMiddleRight = false;
        moveBackToStart = false;

        initiateFight = true;

        // Starts 200 units above the line where IntroMove hands over. As with the Kraken, the rect
        // is cut to one frame and the origin centred on it.
        _bossSprite.Position = new Vector2f(0, -windowSizeY / 2 - 200);
        _bossSprite.TextureRect = new IntRect(0, 0, _bossSprite.TextureRect.Width / tilingX, _bossSprite.TextureRect.Height / tilingY);
        _bossSprite.Origin = new Vector2f(_bossSprite.TextureRect.Width / 2, _bossSprite.TextureRect.Height / 2);

        projectileEmitter = new SharknadoProjectileEmitter(_target, projectileTexture, projectileAnimationLength, projectileInterval);
        projectileEmitter.Initialize();

        // Phase 1 picks move 0 or 1 at even odds; phase 2 adds move 2, giving each one chance in
        // three.
        preEnrageAttackOdds = new int[2] { 0, 1 };
        postEnrageAttackOdds = new int[3] { 0, 1, 2 };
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
            CheckForEnrage();

            CheckForOmegablaster();

            AttackAI();

            // These steps are called one by one here, which lets Move be skipped while the emitter
            // holds the boss.
            Animate(deltaTime);

            if (!stopSharknado)
            { 
                Move(deltaTime);
            }

            BossDamaged();

            UpdateCollision();

            projectileEmitter.SetPosition(_bossSprite.Position);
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

    /// <summary>
    /// Carries on along the (0,1) heading left by IntroMove until Y passes 0. It then turns left
    /// until X passes -windowSizeX/3, down-right until Y passes windowSizeY/3, up-right until X
    /// passes windowSizeX/3, then up-left. Rising above -windowSizeY/2 + 200 right of centre
    /// restarts the loop; left of centre the boss first heads right. Diagonal headings are not
    /// normalised, so they travel about 1.41 times moveSpeed.
    /// </summary>
    public override void Move(float deltaTime)
    {
        _bossSprite.Position += moveVector * deltaTime * moveSpeed;

        if(_bossSprite.Position.Y > 0 && moveLeft == false)
        {
            moveVector = new Vector2f(-1f, 0f);

            moveLeft = true;
        }
        else if(_bossSprite.Position.X < -windowSizeX / 3 && moveBottomMiddle == false)
        {
            moveVector = new Vector2f(1f, 1f);

            moveBottomMiddle = true;
        }
        else if(_bossSprite.Position.Y > windowSizeY / 3 && moveMiddleRight == false)
        {
            moveVector = new Vector2f(1f, -1f);

            moveMiddleRight = true;
        }
        else if(_bossSprite.Position.X > windowSizeX / 3 && moveBackToStart == false)
        {
            moveVector = new Vector2f(-1f, -1f);

            moveBackToStart = true;
        }
        else if (_bossSprite.Position.Y < -windowSizeY / 2 + 200 && _bossSprite.Position.X > 0)
        {
            moveVector = new Vector2f(0f, 1f);

            moveLeft = false;
            moveBottomMiddle = false;
            moveMiddleRight = false;
            moveBackToStart = false;
        }
        else if(_bossSprite.Position.Y < -windowSizeY / 2 + 200)
        {
            moveVector = new Vector2f(1f, 0f);
        }
    }

    private void IntroMove(float deltaTime)
    {
        moveVector = new Vector2f(0f, 1f);

        _bossSprite.Position += moveVector * deltaTime * moveSpeed;

        // Leaves moveVector at (0,1), so Move keeps heading downwards from here.
        if (_bossSprite.Position.Y > -windowSizeY / 2 + 200)
        {
            initiateFight = false;
        }
    }

    private void AttackAI()
    {
        _attackIsFinished = projectileEmitter.GetAttackFinished();

        // A new move is picked only when the emitter reports finished and at least
        // projectileInterval ms have passed since the last pick, measured by the restarted atkSW.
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

            projectileEmitter.SetAttackMove(attackMove);

            atkSW.Restart();
        }
    }

    private void CheckForEnrage()
    {
        // Enrages only once, when health drops below 60000: damage goes up by 150, speed triples,
        // and the animation is set to Attack01.
        if (_health < 60000  && currentPhase == 1)
        {
            currentPhase++;

            _damage += 150;
            moveSpeed *= 3f;
            m_currentAnimation = BossAnimations.Attack01;
        }
    }

    private void CheckForOmegablaster()
    {
        // Mirrors the emitter's stopBoss every frame; while it is set, Update skips Move.
        if (projectileEmitter.GetStopBoss())
        {
            stopSharknado = true;
        }
        else
        {
            stopSharknado = false;
        }
    }
}
