/// <summary>
/// Controls a Monster; Monster.setAI links the two. Subclasses extend both hooks.
/// </summary>
public class MonsterAI {
    public Monster m;

    /// <summary>
    /// Called from the monster's Update while it lives.
    /// </summary>
    public virtual void controlMonster() {

    }

    /// <summary>
    /// Called from the monster's FixedUpdate.
    /// </summary>
    public virtual void fixedControlMonster() {

    }
}
