/*
 * Schedules the Kraken's five attacks as timed waves and spawns their projectiles. The boss sets
 * attackMove, and each ShootProjectiles call runs the matching branch. First, ResetAttack starts
 * the wave stopwatch and, once per attack, clears the wavePool flags. Then each wave fires on the
 * first call that sees its time passed and marks itself done. The final step of each move calls
 * EndAttack, which zeroes the stopwatch and raises resetAttack; this flag is what
 * GetAttackFinished reports to the boss. attackNearlyDone and stopBoss give the boss earlier
 * signals during the same attack.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SFML.Graphics;
using SFML.System;

internal class KrakenProjectileEmitter : EnemyProjectileEmitter
{
    /// <summary>
    /// One done-flag per wave of the running attack. Keys wave01 to wave11 cover the longest move
    /// (move 0), and moves with fewer waves leave the rest untouched.
    /// </summary>
    Dictionary<string, bool> wavePool;

    Texture _projectileTexture;
    Stopwatch projectileDownTimeSW;
    int _projectileInterval;
    int _projectileAnimationLength;
    /// <summary>
    /// True between attacks: from Initialize until the first ResetAttack, and again after each
    /// EndAttack.
    /// </summary>
    bool resetAttack;

    Texture _sharknadoProjectile;

    List<Vector2f> sharknadoVectors;
    List<Vector2f> whipVectors;

    /// <summary>
    /// A window into whipVectors for move 2. WhipAttack steps one of the two limits and fires at
    /// the new index, and a whip wave is over when the two limits meet.
    /// </summary>
    int whipLowerLimit;
    int whipUpperLimit;

    Random rnd;

    int attackMove;

    /// <summary>
    /// Raised during a move after its last projectile wave and before EndAttack. The boss clears it
    /// through SetNearlyAttackFinished.
    /// </summary>
    bool attackNearlyDone;

    int tornadoMark; //the next 750 ms mark of attack move 1


    /// <summary>
    /// Passes 200f to the base constructor and keeps its own copies of the target, texture,
    /// animation length and interval, which the projectile builders below use.
    /// </summary>
    public KrakenProjectileEmitter(Vector2f playerTarget, Texture projectileTexture, int projectileAnimationLength, int projectileInterval)
        : base(playerTarget, projectileTexture, projectileAnimationLength, projectileInterval, 200f)
    { 
        _target = playerTarget;
        _projectileTexture = projectileTexture;
        _projectileAnimationLength = projectileAnimationLength;
        _projectileInterval = projectileInterval;
    }

    public override void Initialize()
    {
        base.Initialize();

        _sharknadoProjectile = AssetManager.Instance.textures["SharknadoProjectile"];

        // Starts every fight with an empty projectile list.
        _projectileList = new List<EnemyProjectile>();

        // Starting true lets the first ResetAttack clear the wave flags, and makes
        // GetAttackFinished report true before any attack has run.
        resetAttack = true;

        attackNearlyDone = false;

        rnd = new Random();

        // Thirteen unit directions, all with positive y: six fanning to the negative x side, six
        // mirrored to the positive x side, and one straight along y. Move 1 picks one at random
        // per shot, and BullethellTornadoes fires all of them.
        sharknadoVectors = new List<Vector2f>();
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(-3f, 1f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(-2f, 1f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(-1f, 1f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(-3f, 2f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(-2f, 3f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(-1f, 3f)));

        sharknadoVectors.Add(Utils.Normalize(new Vector2f(3f, 1f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(2f, 1f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(1f, 1f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(3f, 2f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(2f, 3f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(1f, 3f)));
        sharknadoVectors.Add(Utils.Normalize(new Vector2f(0f, 1f)));

        // Move 2 begins with the window 0 to 4. Only the end of move 2 puts it back to this.
        whipLowerLimit = 0;
        whipUpperLimit = whipLowerLimit + 4;

        // Seven unit directions sweeping from (-3,1) through (0,1) to (3,1). The whip walks them
        // one index at a time, while BullethellShots fires all seven together.
        whipVectors = new List<Vector2f>();
        whipVectors.Add(Utils.Normalize(new Vector2f(-3f, 1f)));
        whipVectors.Add(Utils.Normalize(new Vector2f(-2f, 2f)));
        whipVectors.Add(Utils.Normalize(new Vector2f(-1f, 3f)));
        whipVectors.Add(Utils.Normalize(new Vector2f(0f, 1f)));
        whipVectors.Add(Utils.Normalize(new Vector2f(1f, 3f)));
        whipVectors.Add(Utils.Normalize(new Vector2f(2f, 2f)));
        whipVectors.Add(Utils.Normalize(new Vector2f(3f, 1f)));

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
        wavePool.Add("wave11", false);

        // Not started here; ResetAttack starts it on the first ShootProjectiles call of each
        // attack.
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
    /// Each branch is a run of independent ifs, so a call that finds several marks passed fires all
    /// of those waves at once. Example for move 0: if one call sees 140 ms and the next sees 320
    /// ms, waves 1 and 2 both fire in the second call.
    /// </summary>
    public override void ShootProjectiles()
    {
        if (attackMove == 0)
        {
            ResetAttack();

            // Move 0 fires ten shots aimed at the target, every 150 ms from 150 to 1500 ms. The
            // tenth shot raises attackNearlyDone, and the attack ends at 2500 ms.
            if (projectileDownTimeSW.ElapsedMilliseconds > 150 && wavePool["wave01"] == false)
            {
                TargetSpray();

                wavePool["wave01"] = true;
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 300 && wavePool["wave02"] == false)
            {
                TargetSpray();

                wavePool["wave02"] = true;
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 450 && wavePool["wave03"] == false)
            {
                TargetSpray();

                wavePool["wave03"] = true;
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 600 && wavePool["wave04"] == false)
            {
                TargetSpray();

                wavePool["wave04"] = true;
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 750 && wavePool["wave05"] == false)
            {
                TargetSpray();

                wavePool["wave05"] = true;
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 900 && wavePool["wave06"] == false)
            {
                TargetSpray();

                wavePool["wave06"] = true;
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1050 && wavePool["wave07"] == false)
            {
                TargetSpray();

                wavePool["wave07"] = true;
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1200 && wavePool["wave08"] == false)
            {
                TargetSpray();

                wavePool["wave08"] = true;
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1350 && wavePool["wave09"] == false)
            {
                TargetSpray();

                wavePool["wave09"] = true;
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1500 && wavePool["wave10"] == false)
            {
                TargetSpray();

                wavePool["wave10"] = true;
                attackNearlyDone = true;
            }

            // Nothing fires between 1500 and 2500 ms; this is the gap between the nearly-done
            // signal and the finished signal.
            if (projectileDownTimeSW.ElapsedMilliseconds > 2500 && wavePool["wave11"] == false)
            {
                EndAttack(11);
            }
        }

        if (attackMove == 1)
        {
            ResetAttack();

            // Fires once on each 750 ms mark, on the first frame that reaches it, whatever the
            // frame rate.
            if (projectileDownTimeSW.ElapsedMilliseconds >= tornadoMark && wavePool["wave01"] == false )
            {
                // Each move 1 shot uses the tornado texture at speed 450 along a random entry of
                // sharknadoVectors. A late call fires only one shot and moves the mark one step,
                // so marks missed by a slow frame are caught up one per call.
                EnemyProjectile enemyProjectile = new EnemyProjectile(new Sprite(_sharknadoProjectile), _projectileAnimationLength, 450f, true);
                enemyProjectile.Initialize();
                enemyProjectile.SetSettings(position, 0f, sharknadoVectors[rnd.Next(sharknadoVectors.Count)]);
                _projectileList.Add(enemyProjectile);

                // The shots keep coming on each 750 ms mark until the first mark after 3000 ms.
                if(tornadoMark > 3000)
                {
                    wavePool["wave01"] = true;
                    attackNearlyDone = true;
                }
                // Marks run 0, 750, 1500, 2250, 3000 and 3750, giving six shots. The shot at 3750
                // is the first past 3000 and so the last.
                tornadoMark += 750;
            }

            // Ends at 4500 ms, about 750 ms after the last tornado.
            if (projectileDownTimeSW.ElapsedMilliseconds > 4500 && wavePool["wave02"] == false)
            {
                EndAttack(2);
            }
        }

        if (attackMove == 2)
        {
            ResetAttack();

            // Move 2 fires one whip shot per call, so each wave spans four calls. A forward wave
            // raises whipLowerLimit until it meets whipUpperLimit, then slides the window one
            // index right. From the start window 0 to 4, wave 1 fires indices 1 to 4, wave 2 fires
            // 2 to 5, and wave 3 fires 3 to 6, leaving the window at 3 to 7.
            if (projectileDownTimeSW.ElapsedMilliseconds > 0 && wavePool["wave01"] == false)
            {
                // Every window is four wide, so whipUpperLimit - 4 is the lower limit this wave
                // started from.
                int prevWhipUpperLimit = whipUpperLimit - 4;

                WhipAttack(true);
                
                if(whipLowerLimit == whipUpperLimit)
                {
                    whipLowerLimit = prevWhipUpperLimit + 1;
                    whipUpperLimit = whipLowerLimit + 4;
                    wavePool["wave01"] = true;
                }
            }

            // All waves share the two limits, so each wave expects the one before it to have fired
            // its four shots before its own mark passes. Waves running together would step the
            // same limits.
            if (projectileDownTimeSW.ElapsedMilliseconds > 200 && wavePool["wave02"] == false)
            {
                int prevWhipUpperLimit = whipUpperLimit - 4;

                WhipAttack(true);
                
                if (whipLowerLimit == whipUpperLimit)
                {
                    whipLowerLimit = prevWhipUpperLimit + 1;
                    whipUpperLimit = whipLowerLimit + 4;
                    wavePool["wave02"] = true;
                }
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 400 && wavePool["wave03"] == false)
            {
                int prevWhipUpperLimit = whipUpperLimit - 4;

                WhipAttack(true);
                
                if (whipLowerLimit == whipUpperLimit)
                {
                    whipLowerLimit = prevWhipUpperLimit + 1;
                    whipUpperLimit = whipLowerLimit + 4;
                    wavePool["wave03"] = true;
                }
            }

            // Backward waves lower whipUpperLimit instead and slide the window one index left.
            // From 3 to 7, wave 4 fires 6 down to 3, wave 5 fires 5 to 2, and wave 6 fires 4 to 1.
            // That leaves 0 to 4 for waves 7 to 9, which repeat the first three sweeps.
            if (projectileDownTimeSW.ElapsedMilliseconds > 600 && wavePool["wave04"] == false)
            {
                int prevWhipLowerLimit = whipLowerLimit;

                WhipAttack(false);
                
                if (whipUpperLimit == whipLowerLimit)
                {
                    whipLowerLimit = prevWhipLowerLimit - 1;
                    whipUpperLimit = whipLowerLimit + 4;
                    wavePool["wave04"] = true;
                }
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 800 && wavePool["wave05"] == false)
            {
                int prevWhipLowerLimit = whipLowerLimit;

                WhipAttack(false);
                
                if (whipUpperLimit == whipLowerLimit)
                {
                    whipLowerLimit = prevWhipLowerLimit - 1;
                    whipUpperLimit = whipLowerLimit + 4;
                    wavePool["wave05"] = true;
                }
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 1000 && wavePool["wave06"] == false)
            {
                int prevWhipLowerLimit = whipLowerLimit;

                WhipAttack(false);
                
                if (whipUpperLimit == whipLowerLimit)
                {
                    whipLowerLimit = prevWhipLowerLimit - 1;
                    whipUpperLimit = whipLowerLimit + 4;
                    wavePool["wave06"] = true;
                }
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 1200 && wavePool["wave07"] == false)
            {
                int prevWhipUpperLimit = whipUpperLimit - 4;

                WhipAttack(true);
                
                if (whipLowerLimit == whipUpperLimit)
                {
                    whipLowerLimit = prevWhipUpperLimit + 1;
                    whipUpperLimit = whipLowerLimit + 4;
                    wavePool["wave07"] = true;
                }
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1400 && wavePool["wave08"] == false)
            {
                int prevWhipUpperLimit = whipUpperLimit - 4;

                WhipAttack(true);
                
                if (whipLowerLimit == whipUpperLimit)
                {
                    whipLowerLimit = prevWhipUpperLimit + 1;
                    whipUpperLimit = whipLowerLimit + 4;
                    wavePool["wave08"] = true;
                }
            }
            if (projectileDownTimeSW.ElapsedMilliseconds > 1600 && wavePool["wave09"] == false)
            {
                int prevWhipUpperLimit = whipUpperLimit - 4;

                WhipAttack(true);
                
                if (whipLowerLimit == whipUpperLimit)
                {
                    whipLowerLimit = prevWhipUpperLimit + 1;
                    whipUpperLimit = whipLowerLimit + 4;
                    attackNearlyDone = true;
                    wavePool["wave09"] = true;
                }
            }

            // Restores the start window so the next move 2 sweeps from index 1 again; no other
            // move touches the limits.
            if (projectileDownTimeSW.ElapsedMilliseconds > 2600 && wavePool["wave10"] == false)
            {
                whipLowerLimit = 0;
                whipUpperLimit = whipLowerLimit + 4;

                EndAttack(10);
            }
        }

        if (attackMove == 3)
        {
            ResetAttack();



            // Move 3 fires nothing here. It raises stopBoss, which the Kraken reads to halt, drops
            // it at 4000 ms, and ends at 5000 ms.
            if (projectileDownTimeSW.ElapsedMilliseconds > 0 && wavePool["wave01"] == false)
            {
                wavePool["wave01"] = true;

                stopBoss = true;
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 4000 && wavePool["wave02"] == false)
            {
                wavePool["wave02"] = true;

                attackNearlyDone = true;

                stopBoss = false;
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 5000 && wavePool["wave03"] == false)
            {
                EndAttack(3);
            }
        }

        if (attackMove == 4)
        {
            ResetAttack();

            // Move 4 timeline: seven-shot rings at 0 and 400 ms, the tornado fan at 800 ms, the
            // eight-shot formation at 1400 and 1800 ms, and tornadoes again at 2500 ms. Rings
            // follow at 2900 and 3300 ms, the last raising attackNearlyDone, and the move ends at
            // 4500 ms.
            if (projectileDownTimeSW.ElapsedMilliseconds > 0 && wavePool["wave01"] == false)
            {
                BullethellShots();

                wavePool["wave01"] = true;
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 400 && wavePool["wave02"] == false)
            {
                BullethellShots();

                wavePool["wave02"] = true;
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 800 && wavePool["wave03"] == false)
            {
                BullethellTornadoes();

                wavePool["wave03"] = true;
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 1400 && wavePool["wave04"] == false)
            {
                BullethellDeathDice();

                wavePool["wave04"] = true;
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 1800 && wavePool["wave05"] == false)
            {
                BullethellDeathDice();

                wavePool["wave05"] = true;
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 2500 && wavePool["wave06"] == false)
            {
                BullethellTornadoes();

                wavePool["wave06"] = true;
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 2900 && wavePool["wave07"] == false)
            {
                BullethellShots();

                wavePool["wave07"] = true;
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 3300 && wavePool["wave08"] == false)
            {
                BullethellShots();

                wavePool["wave08"] = true;

                attackNearlyDone = true;
            }

            if (projectileDownTimeSW.ElapsedMilliseconds > 4500 && wavePool["wave09"] == false)
            {
                EndAttack(9);
            }
        }
    }

    /// <summary>
    /// Every branch calls this on every call. Only the first call after EndAttack or Initialize
    /// clears the flags and tornadoMark. Stopwatch.Start has no effect on a running stopwatch, so
    /// wave times count from that first call.
    /// </summary>
    void ResetAttack()
    {
        if (resetAttack)
        {
            // Iterates a copy, so the dictionary being written is not the one being enumerated.
            var wavePoolCopy = new Dictionary<string, bool>(wavePool);

            foreach (KeyValuePair<string, bool> wave in wavePoolCopy)
            {
                wavePool[wave.Key] = false;
            }
            tornadoMark = 0;

            resetAttack = false;
        }

        projectileDownTimeSW.Start();
    }

    /// <summary>
    /// Marks wave lastWave done, stops and zeroes the stopwatch, and raises resetAttack; a lastWave
    /// outside 1 to 11 marks nothing. If attackMove is left unchanged, the next ShootProjectiles
    /// call clears the flags and starts the same move over.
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

            case 11:
                wavePool["wave11"] = true;
                break;
        }

        // Projektilzeiten reseten
        projectileDownTimeSW.Reset();

        //true soll neuen start setzen
        resetAttack = true;
    }

    /// <summary>
    /// The direction is taken from the current target at each call, so every move 0 shot at speed
    /// 1000 aims where the target is at that moment.
    /// </summary>
    void TargetSpray()
    {
        EnemyProjectile enemyProjectile = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 1000f, false);
        enemyProjectile.Initialize();
        enemyProjectile.SetSettings(position, 0f, Utils.Normalize(_target - position));
        _projectileList.Add(enemyProjectile);
    }

    /// <summary>
    /// Steps the limit before indexing, so the limit the wave began from is never fired. A forward
    /// wave from 0 fires 1 first, and a backward wave from 7 fires 6 first. Shots travel at 600.
    /// </summary>
    void WhipAttack(bool firstHalf = true)
    {
        if (firstHalf)
        {
            whipLowerLimit++;

            EnemyProjectile enemyProjectile = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 600f, false);
            enemyProjectile.Initialize();
            enemyProjectile.SetSettings(position, 0f, whipVectors[whipLowerLimit]);
            _projectileList.Add(enemyProjectile);
        }
        else
        {
            whipUpperLimit--;

            EnemyProjectile enemyProjectile = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 600f, false);
            enemyProjectile.Initialize();
            enemyProjectile.SetSettings(position, 0f, whipVectors[whipUpperLimit]);
            _projectileList.Add(enemyProjectile);
        }

    }

    /// <summary>
    /// One shot at speed 500 along each of the seven whip directions, all from the emitter
    /// position.
    /// </summary>
    void BullethellShots()
    {
        for(int i = 0; i < whipVectors.Count; i++)
        {
            EnemyProjectile enemyProjectile = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 500f, false);
            enemyProjectile.Initialize();
            enemyProjectile.SetSettings(position, 0f, whipVectors[i]);
            _projectileList.Add(enemyProjectile);
        }
    }

    /// <summary>
    /// Fires all thirteen tornado directions at once, at speed 600.
    /// </summary>
    void BullethellTornadoes()
    {
        for (int i = 0; i < sharknadoVectors.Count; i++)
        {
            EnemyProjectile enemyProjectile = new EnemyProjectile(new Sprite(_sharknadoProjectile), _projectileAnimationLength, 600f, false);
            enemyProjectile.Initialize();
            enemyProjectile.SetSettings(position, 0f, sharknadoVectors[i]);
            _projectileList.Add(enemyProjectile);
        }
    }

    /// <summary>
    /// Eight shots placed on a diamond around the emitter, with vertices 100 out on each axis and a
    /// point midway along each edge. All share one direction, taken from the emitter position
    /// rather than their own spawn points. They therefore fly in parallel and keep the diamond
    /// shape as they head toward the target.
    /// </summary>
    void BullethellDeathDice()
    {
        EnemyProjectile enemyProjectile = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 600f, false);
        enemyProjectile.Initialize();
        enemyProjectile.SetSettings(position + new Vector2f(0, -100), 0f, Utils.Normalize(_target - position));
        _projectileList.Add(enemyProjectile);

        EnemyProjectile enemyProjectile2 = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 600f, false);
        enemyProjectile2.Initialize();
        enemyProjectile2.SetSettings(position + new Vector2f(50, -50), 0f, Utils.Normalize(_target - position));
        _projectileList.Add(enemyProjectile2);

        EnemyProjectile enemyProjectile3 = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 600f, false);
        enemyProjectile3.Initialize();
        enemyProjectile3.SetSettings(position + new Vector2f(100, 0), 0f, Utils.Normalize(_target - position));
        _projectileList.Add(enemyProjectile3);

        EnemyProjectile enemyProjectile4 = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 600f, false);
        enemyProjectile4.Initialize();
        enemyProjectile4.SetSettings(position + new Vector2f(50, 50), 0f, Utils.Normalize(_target - position));
        _projectileList.Add(enemyProjectile4);

        EnemyProjectile enemyProjectile5 = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 600f, false);
        enemyProjectile5.Initialize();
        enemyProjectile5.SetSettings(position + new Vector2f(0, 100), 0f, Utils.Normalize(_target - position));
        _projectileList.Add(enemyProjectile5);

        EnemyProjectile enemyProjectile6 = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 600f, false);
        enemyProjectile6.Initialize();
        enemyProjectile6.SetSettings(position + new Vector2f(-50, 50), 0f, Utils.Normalize(_target - position));
        _projectileList.Add(enemyProjectile6);

        EnemyProjectile enemyProjectile7 = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 600f, false);
        enemyProjectile7.Initialize();
        enemyProjectile7.SetSettings(position + new Vector2f(-100, 0), 0f, Utils.Normalize(_target - position));
        _projectileList.Add(enemyProjectile7);

        EnemyProjectile enemyProjectile8 = new EnemyProjectile(new Sprite(_projectileTexture), _projectileAnimationLength, 600f, false);
        enemyProjectile8.Initialize();
        enemyProjectile8.SetSettings(position + new Vector2f(-50, -50), 0f, Utils.Normalize(_target - position));
        _projectileList.Add(enemyProjectile8);
    }

    public override void SetAttackMove(int _attackMove)
    {
        attackMove = _attackMove;
    }

    /// <summary>
    /// True from EndAttack until the next ResetAttack; the Kraken picks a new move only while this
    /// is true.
    /// </summary>
    public override bool GetAttackFinished()
    {
        return resetAttack;
    }

    public override bool GetNearlyAttackFinished()
    {
        return attackNearlyDone;
    }

    /// <summary>
    /// Clears the flag rather than setting it. The boss calls this right after reacting, so its
    /// reaction runs once per attack.
    /// </summary>
    public override void SetNearlyAttackFinished()
    {
        attackNearlyDone = false;
    }
}
