class PlayerLevels
{
    public enum Evolutions
    {
        Stage01 = 0, // efficient
        Stage02 = 1000, // more lasers in a straight line 
        Stage03 = 5000, // more lasers side on side, max number of boon: blue laser
        Stage04 = 15000, // a lot of lasers with no space, more damage
        Stage05 = 35000, // symmetrical spread of energy waves with constant damage, more speed
    }

    /// <summary>
    /// Builds and initializes a new emitter for the given stage; the first argument is per-stage
    /// emitter data, 250 for the early stages and 150 for the later ones.
    /// </summary>
    public static PlayerProjectileEmitter GetEmitterData(Evolutions stage)
    {
        // Used only when the stage is not one of the listed enum values.
        PlayerProjectileEmitter data = new PlayerProjectileEmitter(150, PlayerLevels.Evolutions.Stage01); // Default

        switch (stage)
        {
            case Evolutions.Stage01:
                data = new PlayerProjectileEmitter(250, stage);
                break;

            case Evolutions.Stage02:
                data = new PlayerProjectileEmitter(250, stage);
                break;

            case Evolutions.Stage03:
                data = new PlayerProjectileEmitter(250, stage);
                break;

            case Evolutions.Stage04:
                data = new PlayerProjectileEmitter(150, stage);
                break;

            case Evolutions.Stage05:
                data = new PlayerProjectileEmitter(150, stage);
                break;
        }

        // Initialize runs before returning, so callers receive a ready emitter.
        data.Initialize();
        return data;
    }
}
