/*
 * Defines serializable pack data pairing pack names with a count limit or sprite icon, plus a
 * coroutine wait driven by a predicate.
 */
using UnityEngine;

[System.Serializable]
public class SpecialPack
{
    public int maxCount;
    public string packName = "PackName";
}

[System.Serializable]
public class CrossPromoIcons
{
    public string packName;
    public Sprite icon;
}

public class WaitWhile : CustomYieldInstruction
{
    System.Func<bool> m_Predicate;

    public WaitWhile(System.Func<bool> predicate)
    {
        m_Predicate = predicate;
    }

    public override bool keepWaiting
    {
        // Unity polls this every frame, so the predicate runs each time and the coroutine resumes
        // on the first frame it returns false.
        get { return m_Predicate(); }
    }
}
