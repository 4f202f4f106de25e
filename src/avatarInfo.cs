/// <summary>
/// Only holds the enum of speaker IDs used by talk data.
/// </summary>
public class avatarInfo
{
    // 对话数据里说话人的ID，NPC的ID也是头像图片 avatar/avatar_{ID} 的编号
    public enum avatarID
    {
        me,
        npc_pbj,
        npc_A,
        npc_B,
        npc_C
    }
}
