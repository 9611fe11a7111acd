/// <summary>
/// playerSkillListの列番号に名前を付けたもの。app：タウルの回復・耐性アップ（リアクティブの蘇生量と同じ式）
/// </summary>
public enum PlayerSkillType
{
    app = 12,
}
