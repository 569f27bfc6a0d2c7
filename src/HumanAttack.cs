/// <summary>
/// The attack of a human.
/// </summary>
public class HumanAttack : AttackBase
{
}
