/// <summary>
/// The animator states each character's scripts play or set, one enum a character.
/// </summary>
public enum HumanAnimationStates { Attack, Kick, Hitimpact, Jump, Death }

public enum HulkAnimationStates { Fly, Death }

public enum EnemyAnimationStates { Run, Punch, Shoot, GotHit, Death }

namespace StateMachine
{
}
