/*
 * Fires the player's shots on a timer from a position set from outside, with the pattern chosen by
 * the evolution stage, then moves, draws and removes them. SetPosition only stores a target; each
 * Update copies it into the emitter position, handles spears, fires a volley when due, updates
 * every shot and drops shots that were hit. Draw removes shots that left the view, so they stay in
 * the list until Draw runs. _projectileList holds every live shot, spears included, while
 * _spearList holds spears not yet launched. Initialize must run before Update or Draw, since it
 * creates the lists and timers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SFML.Graphics;
using SFML.System;

class PlayerProjectileEmitter : GameObject
{
    private Vector2f position; //is the position of the emitter
    /// <summary>
    /// Latest value from SetPosition; it is copied into position at the start of Update, so shots
    /// fired in that Update start there.
    /// </summary>
    private Vector2f placePosition;

    /// <summary>
    /// Every live shot, spears too; GetProjectileList hands out this same list.
    /// </summary>
    private List<PlayerProjectile> _projectileList;
    /// <summary>
    /// Spears waiting for launch; each is also in _projectileList, so it is updated and drawn
    /// through that list.
    /// </summary>
    private List<PlayerProjectile> _spearList;

    private Stopwatch sw;
    /// <summary>
    /// Milliseconds between volleys, 150 by default.
    /// </summary>
    private int projectileInterval;
    /// <summary>
    /// Pixels a shot may pass a side edge of the view before Draw removes it; the top edge uses
    /// twice this.
    /// </summary>
    private int outerBorderDeletion;

    /// <summary>
    /// Set only by the constructor, so the fire pattern stays fixed for this emitter.
    /// </summary>
    private PlayerLevels.Evolutions currentPlayerStage;

    //Stage4-5
    private int spearIntervalCounter;
    private int spearInterval;

    //Stage2-5
    private int projectileDistance;

    //Sound
    private Random pitchRND;

    public PlayerProjectileEmitter(int attackSpeed = 150, PlayerLevels.Evolutions stage = PlayerLevels.Evolutions.Stage01)
    {
        this.projectileInterval = attackSpeed;

        this.currentPlayerStage = stage;
    }

    public override void Initialize()
    {
        position = new Vector2f(0, 0);
        placePosition = new Vector2f(0, 0);
        outerBorderDeletion = 50;
        
        spearIntervalCounter = 0;
        // With 9, stage 4 launches spears when the counter passes 9, which is every tenth volley;
        // stage 5 compares with 9 / 2 = 4 by integer division, so every fifth.
        spearInterval = 9;

        projectileDistance = 20;

        sw = new Stopwatch();

        pitchRND = new Random();

        _projectileList = new List<PlayerProjectile>();
        _spearList = new List<PlayerProjectile>();

        sw.Start();
    }

    public override void Update(float deltaTime)
    {
        // The position is set first, so spears are measured from, and new shots start at, where
        // the emitter is now.
        PlaceEmitter(placePosition);

        SpearMovement();

        ShootProjectiles();

        foreach (PlayerProjectile p in _projectileList)
        {
            // Spears are in this list, so each is updated here once.
            p.Update(deltaTime);
        }

        CheckForDeletion();
    }

    public override void Draw(RenderWindow window)
    {
        // A copy is walked, so every shot that has left is removed in the same frame.
        foreach (PlayerProjectile p in _projectileList.ToArray())
        {
            p.Draw(window);

            // The bounds assume a view centred on the origin. For an 800 by 600 window a shot goes
            // once X passes 450 or -450, or Y drops below -400; nothing is checked past the
            // bottom.
            if(p.GetSprite().Position.X > window.Size.X / 2 + outerBorderDeletion ||
               p.GetSprite().Position.X < -window.Size.X / 2 - outerBorderDeletion ||
               p.GetSprite().Position.Y < -window.Size.Y / 2 - outerBorderDeletion *2)
            {
                _projectileList.Remove(p);
            }
        }
    }

    private void ShootProjectiles()
    {
        // At most one volley fires per Update, and Restart drops any time beyond the interval, so
        // the real rate also depends on the frame rate. A stage outside the five below fires
        // nothing and leaves the stopwatch running.
        if (sw.ElapsedMilliseconds > projectileInterval)
        {
            // Counts every volley, but only stages 4 and 5 reset it.
            spearIntervalCounter ++;

            // Reset on each volley because each pair below negates it. In stage 2 the first shot
            // starts at x - 20, then the distance becomes -20 and the second shot starts at x +
            // 20.
            projectileDistance = 20;

            if (currentPlayerStage == PlayerLevels.Evolutions.Stage01) //stage 01
            {
                PlayerProjectile p = new PlayerProjectile(true);
                p.Initialize();
                p.SetSettings(
                    position,
                    0,
                    new Vector2f(0, -1));


                _projectileList.Add(p);

                PlayShootingSound();

                sw.Restart();
            }
            else if (currentPlayerStage == PlayerLevels.Evolutions.Stage02)  //stage 02
            {
                for (int i = 0; i < 2; i++)
                {
                    PlayerProjectile p = new PlayerProjectile(true);
                    p.Initialize();
                    p.SetSettings(
                        position - new Vector2f(projectileDistance, 0),
                        0,
                        new Vector2f(0, -1));

                    _projectileList.Add(p);

                    projectileDistance = -projectileDistance;
                }

                PlayShootingSound();
                sw.Restart();
            }
            else if (currentPlayerStage == PlayerLevels.Evolutions.Stage03)  //stage 03
            {
                for (int i = 0; i < 2; i++) //first and second layer
                {
                    PlayerProjectile p = new PlayerProjectile(true);
                    p.Initialize();
                    p.SetSettings(
                        position - new Vector2f(projectileDistance, 0),
                        0,
                        new Vector2f(0, -1));

                    _projectileList.Add(p);

                    PlayerProjectile pp = new PlayerProjectile(true);
                    pp.Initialize();
                    // The outer pair uses three times the offset, so it sits 60 px out on each
                    // side and 30 lower in Y, ahead of the inner pair along their (0, -1) path.
                    pp.SetSettings(
                        position - new Vector2f(projectileDistance * 3, 30),
                        0,
                        new Vector2f(0, -1));

                    _projectileList.Add(pp);

                    projectileDistance = -projectileDistance;
                }

                PlayShootingSound();
                sw.Restart();
            }
            else if (currentPlayerStage == PlayerLevels.Evolutions.Stage04)  //stage 04
            {
                for (int i = 0; i < 2; i++) //first and second layer
                {
                    PlayerProjectile p = new PlayerProjectile(true);
                    p.Initialize();
                    p.SetSettings(
                        position - new Vector2f(projectileDistance, 0),
                        0,
                        new Vector2f(0, -1));

                    _projectileList.Add(p);

                    PlayerProjectile pp = new PlayerProjectile(true);
                    pp.Initialize();
                    pp.SetSettings(
                        position - new Vector2f(projectileDistance * 3, 30),
                        0,
                        new Vector2f(0, -1));

                    _projectileList.Add(pp);

                    projectileDistance = -projectileDistance;
                }

                if (spearIntervalCounter > spearInterval)
                {
                    // Spears start at the emitter centre heading left and right, and go in both
                    // lists so they are moved and later launched.
                    PlayerProjectile p = new PlayerProjectile(false); //not a classic projectile
                    p.Initialize();
                    p.SetSettings(
                        position,
                        0,
                        new Vector2f(-1, 0));

                    _projectileList.Add(p);
                    _spearList.Add(p);

                    PlayerProjectile pp = new PlayerProjectile(false); //not a classic projectile
                    pp.Initialize();
                    pp.SetSettings(
                        position,
                        0,
                        new Vector2f(1, 0));

                    _projectileList.Add(pp);
                    _spearList.Add(pp);

                    spearIntervalCounter = 0;
                }

                PlayShootingSound();
                sw.Restart();
            }
            else if (currentPlayerStage == PlayerLevels.Evolutions.Stage05)  //stage 05
            {
                for (int i = 0; i < 2; i++) //first and second layer
                {
                    PlayerProjectile p = new PlayerProjectile(true);
                    p.Initialize();
                    p.SetSettings(
                        position - new Vector2f(projectileDistance, 0),
                        0,
                        new Vector2f(0, -1));

                    _projectileList.Add(p);

                    PlayerProjectile pp = new PlayerProjectile(true);
                    pp.Initialize();
                    pp.SetSettings(
                        position - new Vector2f(projectileDistance * 3, 30),
                        0,
                        new Vector2f(0, -1));

                    _projectileList.Add(pp);

                    projectileDistance = -projectileDistance;
                }

                for (int i = 0; i < 2; i++)  //third layer
                {
                    PlayerProjectile p = new PlayerProjectile(true);
                    p.Initialize();
                    // The two negations above bring the offset back to 20, so this pair starts at
                    // x - 20, then x + 20, 60 lower in Y than the inner pair.
                    p.SetSettings(
                        position - new Vector2f(projectileDistance, 30 + 30),
                        0,
                        new Vector2f(0, -1));

                    _projectileList.Add(p);

                    projectileDistance = -projectileDistance;
                }

                if (spearIntervalCounter > spearInterval / 2)
                {
                    PlayerProjectile p = new PlayerProjectile(false); //not a classic projectile
                    p.Initialize();
                    p.SetSettings(
                        position,
                        0,
                        new Vector2f(-1, 0));

                    _projectileList.Add(p);
                    _spearList.Add(p);

                    PlayerProjectile pp = new PlayerProjectile(false); //not a classic projectile
                    pp.Initialize();
                    pp.SetSettings(
                        position,
                        0,
                        new Vector2f(1, 0));

                    _projectileList.Add(pp);
                    _spearList.Add(pp);

                    spearIntervalCounter = 0;
                }

                PlayShootingSound();
                sw.Restart();
            }
        }
    }

    public void SetPosition(Vector2f newPosition)
    {
        this.placePosition = newPosition;
    }

    private void CheckForDeletion()
    {
        // ProjectileCollide starts this stopwatch, so a shot that hit something is removed 40 ms
        // later. As in Draw, a copy is walked, so all such shots go in the same frame.
        foreach (PlayerProjectile p in _projectileList.ToArray())
        {
            if(p.GetStopwatch().ElapsedMilliseconds > 40)
            {
                _projectileList.Remove(p);
            }
        }
    }

    public void ProjectileCollide(PlayerProjectile p, Vector2f enemyPosition)
    {
        // The flag makes a hit act once, even if a collision is reported over several frames: the
        // shot stops at the enemy, restarts its animation at speed 20, and its stopwatch starts.
        if (p.GetTimeSaved() == false)
        {
            p.SetTimeSaved(true);
            p.GetStopwatch().Start();
            p.Stop(enemyPosition);
            p.SetAnimationTime(0);
            p.SetAnimationSpeed(20);
            p.SetProjectileState(PlayerProjectile.PlayerProjectileState.HitOpponent);
        }
    }

    private void PlaceEmitter(Vector2f _placePosition)
    {
        this.position = _placePosition;
    }

    private void SpearMovement()
    {
        foreach (PlayerProjectile s in _spearList)
        {
            // A spear still sliding sideways is stopped once it is more than 100 px left or right
            // of the emitter's current X, so the range follows the player. The stopped check lets
            // a spear that is past that range reach the launch branch.
            if((s.GetSprite().Position.X < position.X - 100 || s.GetSprite().Position.X > position.X + 100) && s.GetSpearStopped() == false)
            {
                s.StopSpear();
            }
            else if (s.GetSTimer().ElapsedMilliseconds > 1000) //first second of spear
            {
                s.ShootSpear();
                s.GetSTimer().Reset();
                // The list changes here, so the loop must stop; as a result at most one spear
                // launches per Update.
                _spearList.Remove(s);
                break;
            }
        }
    }

    private void PlayShootingSound()
    {
        AssetManager.Instance.sounds["Fire"].Pitch = 1;

        // Next(-15, 15) gives -15 to 14, so the pitch runs from 0.85 to 1.14, and a roll of 7
        // gives 1.07. The pitch is reset to 1 first because the sound object is shared and would
        // otherwise drift.
        float pitch = pitchRND.Next(-15, 15);
        AssetManager.Instance.sounds["Fire"].Pitch += pitch /100;

        AssetManager.Instance.sounds["Fire"].Play();
    }

    public List<PlayerProjectile> GetProjectileList()
    {
        // This is the live list, not a copy, so removals by the caller change what this emitter
        // updates and draws.
        return _projectileList;
    }
}
