using System.Collections.Generic;
using System.Diagnostics;
using SFML.Graphics;
using SFML.System;

//The base of the boss emitters; on its own it shoots one kind of shot at the target, for a plain Boss
class EnemyProjectileEmitter : GameObject
{
    protected Vector2f position; //is the position of the emitter
    protected Vector2f _target;
    protected List<EnemyProjectile> _projectileList;
    protected bool stopBoss;

    private Texture projectileTexture;
    private int projectileAnimationLength;
    private int projectileInterval;
    private float projectileSpeed;
    private Stopwatch sw;
    private IntRect windowRect;

    public EnemyProjectileEmitter(Vector2f playerTarget, Texture projectileTexture, int projectileAnimationLength, int projectileInterval, float projectileSpeed)
    {
        this._target = playerTarget;
        this.projectileTexture = projectileTexture;
        this.projectileAnimationLength = projectileAnimationLength;
        this.projectileInterval = projectileInterval;
        this.projectileSpeed = projectileSpeed;
    }

    public override void Initialize()
    {
        this._projectileList = new List<EnemyProjectile>();
        this.stopBoss = false;
        // The 600x900 window centred on the origin
        this.windowRect = new IntRect(-300, -450, 600, 900);
        this.sw = new Stopwatch();
        this.sw.Start();
    }

    public override void Update(float deltaTime)
    {
        ShootProjectiles();

        foreach (EnemyProjectile p in this._projectileList)
        {
            p.Update(deltaTime);
        }

        // Shots whose box no longer meets the window have left it for good
        this._projectileList.RemoveAll(p => !p.GetCollisionRect().Intersects(this.windowRect));
    }

    public override void Draw(RenderWindow window)
    {
        foreach (EnemyProjectile p in this._projectileList)
        {
            p.Draw(window);
        }
    }

    // One shot from the emitter at the target every projectileInterval ms
    public virtual void ShootProjectiles()
    {
        if (this.sw.ElapsedMilliseconds > this.projectileInterval)
        {
            EnemyProjectile projectile = new EnemyProjectile(new Sprite(this.projectileTexture), this.projectileAnimationLength, this.projectileSpeed);
            projectile.Initialize();
            projectile.SetSettings(position, Utils.ToDegrees(Utils.AngleBetween(position, _target)), Utils.Normalize(_target - position));
            this._projectileList.Add(projectile);
            this.sw.Restart();
        }
    }

    // The base has one kind of shot, so its attack is always finished and never nearly finished
    public virtual void SetAttackMove(int _attackMove) { }
    public virtual bool GetAttackFinished() { return true; }
    public virtual bool GetNearlyAttackFinished() { return false; }
    public virtual void SetNearlyAttackFinished() { }
    public virtual void SetBossEyePosition(Vector2f leftEyePos, Vector2f rightEyePos) { }

    public bool GetStopBoss() { return this.stopBoss; }
    public void SetPosition(Vector2f newPosition) { this.position = newPosition; }
    public void SetTarget(Vector2f target) { this._target = target; }

    public List<EnemyProjectile> GetProjectileList()
    {
        return this._projectileList;
    }
}
