//兵种表
public class SoldierInfo
{
    public int id;
    public string name;
    public SoldierType type;
    //"0" 为没有飞行道具
    public string weapon;

    /// <summary>
    /// Each pool holds two clip names, and the attack pool is chosen by soldier type.
    /// </summary>
    private static readonly string[] closeAttackSounds = { "soldier_attack01", "soldier_attack02" };
    private static readonly string[] bowAttackSounds = { "soldier_bow01", "soldier_bow02" };
    private static readonly string[] magicAttackSounds = { "soldier_magic01", "soldier_magic02" };
    private static readonly string[] deadSounds = { "soldier_dead01", "soldier_dead02" };

    //随机一个攻击音效
    public string RandAttackSound()
    {
        // Close-combat sounds are the default, so any type other than BOW or MAGIC uses them.
        string[] sounds = closeAttackSounds;
        if (type == SoldierType.BOW)
        {
            sounds = bowAttackSounds;
        }
        else if (type == SoldierType.MAGIC)
        {
            sounds = magicAttackSounds;
        }
        // The integer Range excludes its maximum, so with Length 2 the index is 0 or 1.
        return sounds[UnityEngine.Random.Range(0, sounds.Length)];
    }

    //随机一个死亡音效
    public string RandDeadSound()
    {
        return deadSounds[UnityEngine.Random.Range(0, deadSounds.Length)];
    }
}
