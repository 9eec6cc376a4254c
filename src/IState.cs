using UnityEngine;

[System.Serializable]
/// <summary>
/// Implement State Machine for enemy
/// There should be Action() method to define enemy behavior in State Machine manner
/// You may extends this class in custom defined behavior for each enemy
/// MoveState, AttackState is extended from State
/// These two Class also use Bridge in functionality. It's mean that they have own handler class.
/// </summary>
public abstract class IState : MonoBehaviour {

    public IState nextState;

    /// <summary>
    /// By default the state never asks to move on to nextState.
    /// </summary>
    public virtual bool CheckDecision()
    {
        return false;
    }
    
    public virtual void Action()
    {
    }

    public virtual void EnterState(EnemyController owner)
    {
    }

    public virtual void LeaveState()
    {
    }
}
