/*
 * Holds game states on a stack whose top is the current one. Each push or pop raises a flag that
 * stays set until a caller clears it with SetIsStateChanged.
 */
using System.Collections.Generic;

class GameStateManager
{
    private bool isStateChanged;

    private Stack<GameState> stack;

    public GameStateManager()
    {
        this.stack = new Stack<GameState>();
        isStateChanged = false;
    }

    public void AddState(GameState gameState)
    {
        stack.Push(gameState);
        isStateChanged = true;
    }

    public GameState RemoveState()
    {
        isStateChanged = true;
        return stack.Pop();
    }

    public GameState GetCurrentState()
    {
        // Peek, like Pop, throws on an empty stack.
        return stack.Peek();
    }

    public bool GetIsStateChanged()
    {
        return isStateChanged;
    }

    public void SetIsStateChanged(bool value)
    {
        this.isStateChanged = value;
    }


}
