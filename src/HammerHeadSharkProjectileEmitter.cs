/*
 * Fires the hammerhead boss's bullet patterns on a timetable. The boss sets an attack number, and
 * each ShootProjectiles call runs that number's branch. A stopwatch measures time since the attack
 * began, and each wave fires once, the first time its time threshold is passed, with wavePool
 * flags marking waves already fired. EndAttack stops the timer and raises resetAttack, which
 * GetAttackFinished reports to the boss. The next ShootProjectiles call then clears every flag and
 * restarts the timer, so the same pattern repeats unless a new attack number arrives first.
 * Pattern methods add projectiles from the eye positions, which the boss supplies each frame.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using SFML.Window;
using SFML.System;
using SFML.Graphics;

class HammerHeadSharkProjectileEmitter : EnemyProjectileEmitter
{
    /// <summary>
    /// One flag per timed wave, keyed "wave01" to "wave13"; true means that wave has fired or the
    /// attack has been ended through it. Thirteen keys cover the longest timetable: twelve shots
    /// plus an end marker.
    /// </summary>
    private Dictionary<string, bool> wavePool;
    private Vector2f _leftEyePos;
    private Vector2f _rightEyePos;       
    private Texture _projectileTexture;        
    /// <summary>
    /// Milliseconds since the current attack began. It is started by ResetAttack and stopped and
    /// zeroed by EndAttack.
    /// </summary>
    private Stopwatch projectileDownTimeSW;         
    private int _projectileInterval;        
    private int _projectileAnimationLength;        
    /// <summary>
    /// True between attacks. It makes ResetAttack clear the flags once at the start of the next
    /// attack, and it doubles as the finished signal for the boss.
    /// </summary>
    private  bool resetAttack;        
    private int attackMove;       

    /// <summary>
    /// The texture, animation length, interval and eye positions are also kept in this class's own
    /// fields, which the pattern methods read. The eye positions given here are replaced through
    /// SetBossEyePosition.
    /// </summary>
    public HammerHeadSharkProjectileEmitter(Vector2f playerTarget, Texture projectileTexture, int projectileAnimationLength, int projectileInterval, Vector2f leftEyePos, Vector2f rightEyePos) : 
                                            base(playerTarget, projectileTexture, projectileAnimationLength, projectileInterval, 200f)
    {
        this._target = playerTarget;
        this._projectileTexture = projectileTexture;
        this._projectileAnimationLength = projectileAnimationLength;
        this._projectileInterval = projectileInterval;
        this._leftEyePos = leftEyePos;
        this._rightEyePos = rightEyePos;
    }

    public override void Initialize()
    {
        base.Initialize();
        // Gives the emitter a fresh empty list after the base setup; every pattern method appends
        // to this list.
        this._projectileList = new List<EnemyProjectile>();
        this.resetAttack = true;
        this.wavePool = new Dictionary<string, bool>();
        this.wavePool.Add("wave01", false);
        this.wavePool.Add("wave02", false);
        this.wavePool.Add("wave03", false);
        this.wavePool.Add("wave04", false);
        this.wavePool.Add("wave05", false);
        this.wavePool.Add("wave06", false);
        this.wavePool.Add("wave07", false);
        this.wavePool.Add("wave08", false);
        this.wavePool.Add("wave09", false);
        this.wavePool.Add("wave10", false);
        this.wavePool.Add("wave11", false);
        this.wavePool.Add("wave12", false);
        this.wavePool.Add("wave13", false);
        this.projectileDownTimeSW = new Stopwatch();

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
    /// Each branch starts by calling ResetAttack, so the first call of an attack clears the flags
    /// and starts the timer. Every later call only re-checks the thresholds. Because each wave test
    /// is a separate if, a long gap between calls can fire several overdue waves in one call.
    /// </summary>
    public override void ShootProjectiles()
    {
        // Attack 0 fires three circular volleys at 0, 200 and 400 ms and ends after 1200 ms,
        // giving the player 800 ms with no new bullets before the attack reports finished.
        if(this.attackMove == 0)
        {
            ResetAttack();
            //circular bullets
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 0 && this.wavePool["wave01"] == false)
            {
                CircularBullets();
                this.wavePool["wave01"] = true;
                

            }              
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 200 && this.wavePool["wave02"] == false)
            {
                CircularBullets();
                this.wavePool["wave02"] = true;

            }              
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 400 && this.wavePool["wave03"] == false)
            {
                CircularBullets();
                this.wavePool["wave03"] = true;

            }    
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 1200 && this.wavePool["wave04"] == false)
            {
                EndAttack(4);

            }
        }       
        // Attack 1 fires three bursts of four aimed pairs, spaced 100 ms apart, starting at 0,
        // 1000 and 2000 ms. That is twelve waves, and the attack ends after 3500 ms.
        if(this.attackMove == 1)
        {
            ResetAttack();
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 0 && this.wavePool["wave01"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave01"] = true;

            }              
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 100 && this.wavePool["wave02"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave02"] = true;

            }              
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 200 && this.wavePool["wave03"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave03"] = true;

            }    
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 300 && this.wavePool["wave04"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave04"] = true;

            }   
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 1000 && this.wavePool["wave05"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave05"] = true;

            }              
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 1100 && this.wavePool["wave06"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave06"] = true;

            }              
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 1200 && this.wavePool["wave07"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave07"] = true;

            }   
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 1300 && this.wavePool["wave08"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave08"] = true;

            }   
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 2000 && this.wavePool["wave09"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave09"] = true;

            }              
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 2100 && this.wavePool["wave10"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave10"] = true;

            }              
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 2200 && this.wavePool["wave11"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave11"] = true;

            }              
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 2300 && this.wavePool["wave12"] == false)
            {
                IntervalTargetshots();
                this.wavePool["wave12"] = true;

            }    
            // wave13 is only ever set through EndAttack, so this check works purely as the end
            // marker of this timetable.
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 3500 && this.wavePool["wave13"] == false)
            {
                EndAttack(13);

            }
        } 
        // Attack 2 fires nothing itself; the 6000 ms timer just gives the boss's ram dive time to
        // run before the attack reports finished.
        if(this.attackMove == 2)
        {
            ResetAttack();
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 6000 && this.wavePool["wave01"] == false)
            {
                EndAttack(1);

            }
        } 
        // Attack 3 sprays fans alternately from the left and right eyes every 400 ms, eight times
        // from 0 to 2800 ms, and ends after 3800 ms.
        if(this.attackMove == 3)
        {
            ResetAttack();
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 0 && this.wavePool["wave01"] == false)
            {
                WaveSpray(false);
                this.wavePool["wave01"] = true;

            }
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 400 && this.wavePool["wave02"] == false)
            {
                WaveSpray(true);
                this.wavePool["wave02"] = true;

            }
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 800 && this.wavePool["wave03"] == false)
            {
                WaveSpray(false);
                this.wavePool["wave03"] = true;

            }
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 1200 && this.wavePool["wave04"] == false)
            {
                WaveSpray(true);
                this.wavePool["wave04"] = true;

            }
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 1600 && this.wavePool["wave05"] == false)
            {
                WaveSpray(false);
                this.wavePool["wave05"] = true;

            }
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 2000 && this.wavePool["wave06"] == false)
            {
                WaveSpray(true);
                this.wavePool["wave06"] = true;

            }
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 2400 && this.wavePool["wave07"] == false)
            {
                WaveSpray(false);
                this.wavePool["wave07"] = true;

            }
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 2800 && this.wavePool["wave08"] == false)
            {
                WaveSpray(true);
                this.wavePool["wave08"] = true;

            }
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 3800 && this.wavePool["wave09"] == false)
            {
                EndAttack(9);

            }

        }
        // Attack 4 is the enraged ram: no bullets are fired, and it reports finished after 4500
        // ms.
        if(this.attackMove == 4)
        {
            ResetAttack();
            if(this.projectileDownTimeSW.ElapsedMilliseconds > 4500 && this.wavePool["wave01"] == false)
            {
                EndAttack(1);

            }
        } 

    }

    /// <summary>
    /// Calling this on every call is harmless. The flags are cleared only while resetAttack is set,
    /// and Start on a running Stopwatch keeps its elapsed time.
    /// </summary>
    private void ResetAttack()
    {

        if(this.resetAttack == true)
        {
            foreach (var item in this.wavePool)
            {
                this.wavePool[item.Key] = false;
            }
             
            this.resetAttack = false;
        }
        
        projectileDownTimeSW.Start();

    }

    /// <summary>
    /// Marks the given wave key so its end check cannot fire again, then zeroes the timer and
    /// signals finished. Numbers outside 1–13 match no case and only reset the timer and signal.
    /// </summary>
    private void EndAttack(int lastWave)
    {
        switch(lastWave)
        {
            case 1:
                this.wavePool["wave01"] = true;
                break;
            case 2:
                this.wavePool["wave02"] = true;
                break;
            case 3:
                this.wavePool["wave03"] = true;
                break;
            case 4:
                this.wavePool["wave04"] = true;
                break;
            case 5:
                this.wavePool["wave05"] = true;
                break;
            case 6:
                this.wavePool["wave06"] = true;
                break;
            case 7:
                this.wavePool["wave07"] = true;
                break;
            case 8:
                this.wavePool["wave08"] = true;
                break;
            case 9:
                this.wavePool["wave09"] = true;
                break;
            case 10:
                this.wavePool["wave10"] = true;
                break;
            case 11:
                this.wavePool["wave11"] = true;
                break;
            case 12:
                this.wavePool["wave12"] = true;
                break;
            case 13:
                this.wavePool["wave13"] = true;
                break;
        }
        this.projectileDownTimeSW.Reset();
        this.resetAttack = true;
    }

    /// <summary>
    /// Each eye fires five bullets with no rotation, at down-right (1,2), down-left (-1,2), the
    /// flatter diagonals (1,1) and (-1,1), and straight down (0,3). The vectors are not normalised,
    /// so the speeds differ: about 2.24, 1.41 and 3 for those three shapes.
    /// </summary>
    private void CircularBullets()
    {
        EnemyProjectile projectile01 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile01.Initialize();
        projectile01.SetSettings(_leftEyePos, 0, new Vector2f(1f, 2f));
        this._projectileList.Add(projectile01);

        EnemyProjectile projectile02 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile02.Initialize();
        projectile02.SetSettings(_leftEyePos, 0, new Vector2f(-1f, 2f));
        this._projectileList.Add(projectile02);

        EnemyProjectile projectile03 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile03.Initialize();
        projectile03.SetSettings(_leftEyePos, 0, new Vector2f(1f, 1f));
        this._projectileList.Add(projectile03);

        EnemyProjectile projectile04 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile04.Initialize();
        projectile04.SetSettings(_leftEyePos, 0, new Vector2f(-1f, 1f));
        this._projectileList.Add(projectile04);
        
        EnemyProjectile projectile05 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile05.Initialize();
        projectile05.SetSettings(_leftEyePos, 0, new Vector2f(0f, 3f));
        this._projectileList.Add(projectile05);

        EnemyProjectile projectile06 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile06.Initialize();
        projectile06.SetSettings(_rightEyePos, 0, new Vector2f(1f, 2f));
        this._projectileList.Add(projectile06);

        EnemyProjectile projectile07 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile07.Initialize();
        projectile07.SetSettings(_rightEyePos, 0, new Vector2f(-1f, 2f));
        this._projectileList.Add(projectile07);

        EnemyProjectile projectile08 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile08.Initialize();
        projectile08.SetSettings(_rightEyePos, 0, new Vector2f(1f, 1f));
        this._projectileList.Add(projectile08);

        EnemyProjectile projectile09 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile09.Initialize();
        projectile09.SetSettings(_rightEyePos, 0, new Vector2f(-1f, 1f));
        this._projectileList.Add(projectile09);

        EnemyProjectile projectile10 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile10.Initialize();
        projectile10.SetSettings(_rightEyePos, 0, new Vector2f(0f, 3f));
        this._projectileList.Add(projectile10);
    }

    private void IntervalTargetshots()
    {
        EnemyProjectile projectile01 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile01.Initialize();
        // The angle and direction are taken from this emitter's position, which the boss sets to
        // its centre, and not from each eye, so both eye shots travel parallel. The direction is
        // passed through Utils.Normalize and scaled by 2.
        projectile01.SetSettings(_leftEyePos, Utils.ToDegrees(Utils.AngleBetween(position, _target)), Utils.Normalize(_target - position) * 2f);
        this._projectileList.Add(projectile01);
        
        EnemyProjectile projectile02 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
        projectile02.Initialize();
        projectile02.SetSettings(_rightEyePos, Utils.ToDegrees(Utils.AngleBetween(position, _target)), Utils.Normalize(_target - position) * 2f);
        this._projectileList.Add(projectile02);
    }

    /// <summary>
    /// Seven bullets fan out from one eye, running from (-3,1) through (0,4) to (3,1); each
    /// vector's |x| + y equals 4. All are normalised and scaled by 2, so every bullet has the same
    /// speed. right picks the right eye, otherwise the left eye is used.
    /// </summary>
    private void WaveSpray(bool right)
    {
        if(right == true)
        {
            EnemyProjectile projectile01 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile01.Initialize();
            projectile01.SetSettings(_rightEyePos, 0, Utils.Normalize(new Vector2f(-3f, 1f)) * 2f);
            this._projectileList.Add(projectile01);
            EnemyProjectile projectile02 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile02.Initialize();
            projectile02.SetSettings(_rightEyePos, 0, Utils.Normalize(new Vector2f(-2f, 2f)) * 2f);
            this._projectileList.Add(projectile02);
            EnemyProjectile projectile03 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile03.Initialize();
            projectile03.SetSettings(_rightEyePos, 0, Utils.Normalize(new Vector2f(-1f, 3f)) * 2f);
            this._projectileList.Add(projectile03);
            EnemyProjectile projectile04 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile04.Initialize();
            projectile04.SetSettings(_rightEyePos, 0, Utils.Normalize(new Vector2f(0f, 4f)) * 2f);
            this._projectileList.Add(projectile04);
            EnemyProjectile projectile05 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile05.Initialize();
            projectile05.SetSettings(_rightEyePos, 0, Utils.Normalize(new Vector2f(1f, 3f)) * 2f);
            this._projectileList.Add(projectile05);
            EnemyProjectile projectile06 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile06.Initialize();
            projectile06.SetSettings(_rightEyePos, 0, Utils.Normalize(new Vector2f(2f, 2f)) * 2f);
            this._projectileList.Add(projectile06);
            EnemyProjectile projectile07 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile07.Initialize();
            projectile07.SetSettings(_rightEyePos, 0, Utils.Normalize(new Vector2f(3f, 1f)) * 2f);
            this._projectileList.Add(projectile07);
        }
        else
        {
            EnemyProjectile projectile01 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile01.Initialize();
            projectile01.SetSettings(_leftEyePos, 0, Utils.Normalize(new Vector2f(-3f, 1f)) * 2f);
            this._projectileList.Add(projectile01);
            EnemyProjectile projectile02 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile02.Initialize();
            projectile02.SetSettings(_leftEyePos, 0, Utils.Normalize(new Vector2f(-2f, 2f)) * 2f);
            this._projectileList.Add(projectile02);
            EnemyProjectile projectile03 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile03.Initialize();
            projectile03.SetSettings(_leftEyePos, 0, Utils.Normalize(new Vector2f(-1f, 3f)) * 2f);
            this._projectileList.Add(projectile03);
            EnemyProjectile projectile04 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile04.Initialize();
            projectile04.SetSettings(_leftEyePos, 0, Utils.Normalize(new Vector2f(0f, 4f)) * 2f);
            this._projectileList.Add(projectile04);
            EnemyProjectile projectile05 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile05.Initialize();
            projectile05.SetSettings(_leftEyePos, 0, Utils.Normalize(new Vector2f(1f, 3f)) * 2f);
            this._projectileList.Add(projectile05);
            EnemyProjectile projectile06 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile06.Initialize();
            projectile06.SetSettings(_leftEyePos, 0, Utils.Normalize(new Vector2f(2f, 2f)) * 2f);
            this._projectileList.Add(projectile06);
            EnemyProjectile projectile07 = new EnemyProjectile(new Sprite(this._projectileTexture), this._projectileAnimationLength, 200, false);
            projectile07.Initialize();
            projectile07.SetSettings(_leftEyePos, 0, Utils.Normalize(new Vector2f(3f, 1f)) * 2f);
            this._projectileList.Add(projectile07);
        }

    }
    /// <summary>
    /// Called by the boss every frame, so these positions always reflect where the boss was drawn
    /// that frame.
    /// </summary>
    public override void SetBossEyePosition(Vector2f leftEyePos, Vector2f rightEyePos)
    {
        this._leftEyePos = leftEyePos;
        this._rightEyePos = rightEyePos;
    }

    /// <summary>
    /// The attack number set here is read by each ShootProjectiles call; changing it mid-attack
    /// switches to that branch without a fresh flag reset.
    /// </summary>
    public override void SetAttackMove(int _attackMove)
    {
        this.attackMove = _attackMove;
    }

    /// <summary>
    /// True from Initialize and after each EndAttack, until the next ShootProjectiles call starts a
    /// new attack.
    /// </summary>
    public override bool GetAttackFinished()
    {
        return this.resetAttack;
    }
}
