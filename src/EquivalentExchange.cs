using UnityEngine;

public class EquivalentExchange : ResearchItem
{
    /// <summary>
    /// Alchemy research at the view's origin, left locked and incomplete, with no requirements.
    /// </summary>
    public EquivalentExchange()
    {
        researchIcon = Resources.Load<Sprite>("Sprites/UI/Research/ResearchIcons/Alchemy/EquivalentExchange");
        position = Vector3.zero;
        researchName = "Equivalent Exchange";
    }
}
