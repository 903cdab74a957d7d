/*
 * Drives a boss's timed projectile patterns. The caller picks one of three scripted attacks with
 * SetAttackMove, then calls ShootProjectiles repeatedly, and each call compares a stopwatch
 * against fixed millisecond thresholds to fire the waves whose time has passed. The wavePool flags
 * record which waves of the current run already fired, so each fires once per run. ResetAttack
 * starts the stopwatch and clears the flags only at the start of a run; EndAttack stops and zeroes
 * it and raises resetAttack, which GetAttackFinished reports. New EnemyProjectile objects are
 * appended to _projectileList from the base emitter.
 */
using System.Collections.Generic;
using System.Diagnostics;
using SFML.Graphics;
using SFML.System;

class SharknadoProjectileEmitter : EnemyProjectileEmitter
{

    /// <summary>
    /// Fired flag per wave, keyed wave01 to wave10 and shared by all three attacks; moves 0 and 1
    /// use the first six, move 2 uses all ten.
    /// </summary>
    Dictionary<string, bool> wavePool;
    Texture _projectileTexture;
    /// <summary>
    /// Measures time since the current run began; ResetAttack starts it and EndAttack stops and
    /// zeroes it.
    /// </summary>
    Stopwatch projectileDownTimeSW;
    int _projectileInterval;
    int _projectileAnimationLength;

    /// <summary>
    /// True between runs. Initialize and EndAttack set it, and the first ResetAttack of a run
    /// clears it; it also serves as the attack-finished signal.
    /// </summary>
    bool resetAttack;
    Texture _sharkProjectile;
    /// <summary>
    /// Scratch vector and rotation state for SpiralShots and OmegaBlaster; each resets them before
    /// its loop, so nothing carries over between bursts.
    /// </summary>
    float offsetX;
    float offsetY;
    float rotationOffset;
    /// <summary>
    /// Selected pattern: 0 shark bursts, 1 spiral, 2 omega blaster. Any other value makes
    /// ShootProjectiles do nothing and leaves the stopwatch stopped.
    /// </summary>
    int attackMove;
    /// <summary>
    /// Also passes 200f to the base, the same value each projectile created here receives as its
    /// last constructor argument.
    /// </summary>
    public SharknadoProjectileEmitter(Vector2f playerTarget, Texture projectileTexture, int projectileAnimationLength, int projectileInterval) : base(playerTarget, projectileTexture, projectileAnimationLength, projectileInterval, 200f)
    {
        _target = playerTarget;
        _projectileTexture = projectileTexture;
        _projectileAnimationLength = projectileAnimationLength;
        _projectileInterval = projectileInterval;
    }
    public override void Initialize()
    {
        base.Initialize();
        // Shark texture, used by SharkShooting and OmegaBlaster; SpiralShots uses the texture
        // passed to the constructor instead.
        _sharkProjectile = AssetManager.Instance.textures["SharkProjectile"];
        stopBoss = false;
        offsetX = 0f;
        offsetY = 0f;
        // All ten keys are created up front because ShootProjectiles and EndAttack read and write
        // them by key, and a Dictionary indexer read throws on a missing key.
        wavePool = new Dictionary<string, bool>();
        wavePool.Add("wave01", false);
        wavePool.Add("wave02", false);
        wavePool.Add("wave03", false);
        wavePool.Add("wave04", false);
        wavePool.Add("wave05", false);
        wavePool.Add("wave06", false);
        wavePool.Add("wave07", false);
        wavePool.Add("wave08", false);
        wavePool.Add("wave09", false);
        wavePool.Add("wave10", false);
        // Replaces the projectile list, so projectiles held in it before re-initialization are no
        // longer in it.
        _projectileList = new List<EnemyProjectile>();
        // Starting with resetAttack true makes the first ShootProjectiles call clear the flags
        // before any wave is checked.
        resetAttack = true;
        projectileDownTimeSW = new Stopwatch();
    }
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

    }

    public override void Draw(RenderWindow window)
    {
        base.Draw(window);
    }
    /// <summary>
    /// Each call fires every wave whose threshold has passed and is not yet flagged. Thresholds use
    /// strict greater-than and are checked in order, so a late call can fire several waves at once:
    /// if no call lands between 200 and 800 ms, a call at 900 ms fires both wave01 and wave02 of
    /// move 0.
    /// </summary>
    public override void ShootProjectiles()
    {
        // Five bursts 600 ms apart from 200 to 2600 ms, alternating axis-aligned and diagonal,
        // then the run ends after 3800 ms.
        if(attackMove == 0) {
            //shark shooting
            ResetAttack();
            if(projectileDownTimeSW.ElapsedMilliseconds > 200 && !wavePool["wave01"])
            {
                SharkShooting(false);
                wavePool["wave01"] = true;
            }
            if(projectileDownTimeSW.ElapsedMilliseconds > 800 && !wavePool["wave02"])
            {
                SharkShooting(true);
                wavePool["wave02"] = true;
            }
            if(projectileDownTimeSW.ElapsedMilliseconds > 1400 && !wavePool["wave03"])
            {
                SharkShooting(false);
                wavePool["wave03"] = true;
            }
            if(projectileDownTimeSW.ElapsedMilliseconds > 2000 && !wavePool["wave04"])
            {

                SharkShooting(true);
                wavePool["wave04"] = true;
            }
            if(projectileDownTimeSW.ElapsedMilliseconds > 2600 && !wavePool["wave05"])
            {
                SharkShooting(false);
                wavePool["wave05"] = true;
            }
            if(projectileDownTimeSW.ElapsedMilliseconds > 3800 && !wavePool["wave06"])
            {
                // wave06 never fires a burst here; it only guards the end check. After EndAttack
                // the next call starts a fresh run of the same move.
                EndAttack(6);
            }
            
        }
        // Five eight-way spiral bursts 800 ms apart, from 200 to 3400 ms; the run ends after 5000
        // ms.
        if(attackMove == 1) {
            //spiral shooting
            ResetAttack();
            if (projectileDownTimeSW.ElapsedMilliseconds > 200 && !wavePool["wave01"])
            {
                SpiralShots();
                wavePool["wave01"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1000 && !wavePool["wave02"])
            {
                SpiralShots();
                wavePool["wave02"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1800 && !wavePool["wave03"])
            {
                SpiralShots();
                wavePool["wave03"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 2600 && !wavePool["wave04"])
            {
                SpiralShots();
                wavePool["wave04"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 3400 && !wavePool["wave05"])
            {
                SpiralShots();
                wavePool["wave05"] = true;

            }
            if(projectileDownTimeSW.ElapsedMilliseconds > 5000 && !wavePool["wave06"])
            {
                EndAttack(6);
            }
        }
        // Sets stopBoss for the run, fires eight omega bursts every 200 ms from 1000 to 2400 ms,
        // then clears stopBoss and ends after 4000 ms.
        if(attackMove == 2) {
            //omega blaster
            ResetAttack();
            // Strict greater-than zero means this cannot fire on a call where the just-started
            // stopwatch still reads 0 ms.
            if (projectileDownTimeSW.ElapsedMilliseconds > 0 && !wavePool["wave01"])
            {
                stopBoss = true;
                wavePool["wave01"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1000 && !wavePool["wave02"])
            {
                OmegaBlaster();
                wavePool["wave02"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1200 && !wavePool["wave03"])
            {
                OmegaBlaster();
                wavePool["wave03"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1400 && !wavePool["wave04"])
            {
                OmegaBlaster();
                wavePool["wave04"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1600 && !wavePool["wave05"])
            {
                OmegaBlaster();
                wavePool["wave05"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1800 && !wavePool["wave06"])
            {
                OmegaBlaster();
                wavePool["wave06"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 2000 && !wavePool["wave07"])
            {
                OmegaBlaster();
                wavePool["wave07"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 2200 && !wavePool["wave08"])
            {
                OmegaBlaster();
                wavePool["wave08"] = true;

            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 2400 && !wavePool["wave09"])
            {
                OmegaBlaster();
                wavePool["wave09"] = true;

            }
            if(projectileDownTimeSW.ElapsedMilliseconds > 4000 && !wavePool["wave10"])
            {
                // Only this step and Initialize set stopBoss back to false.
                stopBoss = false;
                EndAttack(10);
            }
        }
        
    }

    /// <summary>
    /// Called at the top of every attack branch. Flags are cleared only on the first call of a run,
    /// while resetAttack is true; later calls just call Start, which has no effect on a running
    /// Stopwatch.
    /// </summary>
    void ResetAttack()
    {
        if (resetAttack)
        {
            foreach (KeyValuePair<string, bool> kvp in wavePool)
            {
                wavePool[kvp.Key] = false;
            }
            resetAttack = false;
        }
        projectileDownTimeSW.Start();
    }
    /// <summary>
    /// Marks the given wave as fired (values outside 1 to 10 mark nothing), then stops and zeroes
    /// the stopwatch and raises resetAttack. The next ShootProjectiles call then begins a new run,
    /// and GetAttackFinished reports true meanwhile.
    /// </summary>
    void EndAttack(int lastWave)
    {
        switch (lastWave)
        {
            case 1:
                wavePool["wave01"] = true;
                break;
            case 2:
                wavePool["wave02"] = true;
                break;
            case 3:
                wavePool["wave03"] = true;
                break;
            case 4:
                wavePool["wave04"] = true;
                break;
            case 5:
                wavePool["wave05"] = true;
                break;
            case 6:
                wavePool["wave06"] = true;
                break;
            case 7:
                wavePool["wave07"] = true;
                break;
            case 8:
                wavePool["wave08"] = true;
                break;
            case 9:
                wavePool["wave09"] = true;
                break;
            case 10:
                wavePool["wave10"] = true;
                break;
        }
        projectileDownTimeSW.Reset();
        resetAttack = true;
    }
    /// <summary>
    /// Spawns four shark projectiles at the emitter's position. The vector passed to SetSettings is
    /// axis-aligned, (4,0), (0,4), (-4,0) and (0,-4) with rotations -90, 0, 90 and 180, or
    /// diagonal, (2,2), (-2,2), (-2,-2) and (2,-2) with rotations -45, 45, 135 and 225.
    /// </summary>
    void SharkShooting(bool diagonal = false)
    {
        if (diagonal)
        {
            EnemyProjectile newProjectile = new EnemyProjectile(new Sprite(_sharkProjectile), _projectileAnimationLength, 200f);
            newProjectile.Initialize();
            newProjectile.SetSettings(position, -45f, new Vector2f(2f, 2f));
            _projectileList.Add(newProjectile);
            EnemyProjectile newestProjectile = new EnemyProjectile(new Sprite(_sharkProjectile), _projectileAnimationLength, 200f);
            newestProjectile.Initialize();
            newestProjectile.SetSettings(position, 45f, new Vector2f(-2f, 2f));
            _projectileList.Add(newestProjectile);
            EnemyProjectile newestProtoProjectile = new EnemyProjectile(new Sprite(_sharkProjectile), _projectileAnimationLength, 200f);
            newestProtoProjectile.Initialize();
            newestProtoProjectile.SetSettings(position, 135f, new Vector2f(-2f, -2f));
            _projectileList.Add(newestProtoProjectile);
            EnemyProjectile newestProtoTypeProjectile = new EnemyProjectile(new Sprite(_sharkProjectile), _projectileAnimationLength, 200f);
            newestProtoTypeProjectile.Initialize();
            newestProtoTypeProjectile.SetSettings(position, 225f, new Vector2f(2f, -2f));
            _projectileList.Add(newestProtoTypeProjectile);
        }
        else {
            EnemyProjectile newProjectile = new EnemyProjectile(new Sprite(_sharkProjectile), _projectileAnimationLength, 200f);
            newProjectile.Initialize();
            newProjectile.SetSettings(position, -90f, new Vector2f(4f,0f));
            _projectileList.Add(newProjectile);

            EnemyProjectile newestProjectile = new EnemyProjectile(new Sprite(_sharkProjectile), _projectileAnimationLength, 200f);
            newestProjectile.Initialize();
            newestProjectile.SetSettings(position, 0f, new Vector2f(0f,4f));
            _projectileList.Add(newestProjectile);

            EnemyProjectile newestProtoProjectile = new EnemyProjectile(new Sprite(_sharkProjectile), _projectileAnimationLength, 200f);
            newestProtoProjectile.Initialize();
            newestProtoProjectile.SetSettings(position, 90f, new Vector2f(-4f,0f));
            _projectileList.Add(newestProtoProjectile);

            EnemyProjectile newestProtoTypeProjectile = new EnemyProjectile(new Sprite(_sharkProjectile), _projectileAnimationLength, 200f);
            newestProtoTypeProjectile.Initialize();
            newestProtoTypeProjectile.SetSettings(position, 180f, new Vector2f(0f,-4f));
            _projectileList.Add(newestProtoTypeProjectile);
        }
        
    }
    /// <summary>
    /// Spawns eight projectiles, with rotation starting at -90 and rising 45 per shot. The branches
    /// walk the vector round the compass: (2,0), (1,1), (0,2), (-1,1), (-2,0), (-1,-1), (0,-2),
    /// (1,-1). Trace: the else branch takes (2,0) to (1,1) and then (0,2); the third branch gives
    /// (-1,1) and then (-2,0); the second gives (-1,-1) and then (0,-2); the first gives (1,-1).
    /// </summary>
    void SpiralShots()
    {
        offsetX = 2f;
        offsetY = 0f;
        rotationOffset = -90f;
        for(int i = 0; i < 8; i++)
        {
            EnemyProjectile newestProtoTypeProjectile = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 200f);
            newestProtoTypeProjectile.Initialize();
            newestProtoTypeProjectile.SetSettings(position, rotationOffset, new Vector2f(offsetX, offsetY));
            _projectileList.Add(newestProtoTypeProjectile);
            if (offsetX == 0f && offsetY == -2f)
            {
                offsetX += 1f;
                offsetY += 1f;
            }
            else if ((offsetX == -2f || offsetX == -1f) && offsetY <= 0f)
            {
                offsetX += 1f;
                offsetY -= 1f;
            }
            else if (offsetX <= 0f && offsetY > 0f)
            {
                offsetX -= 1f;
                offsetY -= 1f;
            }
            else {
                offsetX -= 1f;
                offsetY += 1f;
            }
            rotationOffset += 45f;
        }
    }
    /// <summary>
    /// Same compass walk as SpiralShots but with doubled steps and the shark texture: (4,0), (2,2),
    /// (0,4), (-2,2), (-4,0), (-2,-2), (0,-4), (2,-2), with rotations from -90 to 225.
    /// </summary>
    void OmegaBlaster()
    {
        offsetX = 4f;
        offsetY = 0f;
        rotationOffset = -90f;
        for (int i = 0; i < 8; i++)
        {
            EnemyProjectile newestProtoTypeProjectile = new EnemyProjectile(new Sprite(_sharkProjectile), _projectileAnimationLength, 200f);
            newestProtoTypeProjectile.Initialize();
            newestProtoTypeProjectile.SetSettings(position, rotationOffset, new Vector2f(offsetX, offsetY));
            _projectileList.Add(newestProtoTypeProjectile);
            if(offsetX == 0f && offsetY == -4f)
            {
                offsetX += 2f;
                offsetY += 2f;
            }
            else if((offsetX == -4f || offsetX == -2f) && offsetY <= 0f)
            {
                offsetX += 2f;
                offsetY -= 2f;
            }
            else if (offsetX <= 0f && offsetY > 0f)
            {
                offsetX -= 2f;
                offsetY -= 2f;
            }
            else
            {
                offsetX -= 2;
                offsetY += 2;
            }
            rotationOffset += 45f;
        }
    }
    /// <summary>
    /// Takes effect on the next ShootProjectiles call. Flags and stopwatch are not reset here, so
    /// switching before GetAttackFinished returns true makes the new move continue from the old
    /// run's elapsed time and flags.
    /// </summary>
    public override void SetAttackMove(int _attackMove)
    {
        attackMove = _attackMove;
    }
    /// <summary>
    /// True from EndAttack until the next ShootProjectiles call starts a new run, and after
    /// Initialize until the first shot.
    /// </summary>
    public override bool GetAttackFinished()
    {
        return resetAttack;
    }
}
