using SFML.Graphics;
using SFML.System;

//The base class for most game objects used in the game
abstract class GameObject : Transformable
{
    /*
    Abstract functions that will need to be implemented by any child class of this class
    Enforced polymorphism that is crucial for the implementation of the Game Loop, therefore only calling Update() and Draw() 
    */
    abstract public void Initialize();
    /// <summary>
    /// Update receives the frame's elapsed time, so per-frame movement and animation should scale
    /// by deltaTime rather than assume a fixed frame rate.
    /// </summary>
    abstract public void Update(float deltaTime);
    abstract public void Draw(RenderWindow window);
}
