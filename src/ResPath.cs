/// <summary>
/// Holds resource path strings: a FairyGUI package URL prefix for icons, and Resources-relative
/// folders for prefabs, audio clips and config tables, each joined from its folder constant.
/// </summary>
public class ResPath
{
    /// <summary>
    /// ShopPanel appends an item's TName to this to form a list row icon URL.
    /// </summary>
    public static string Res_Common = "ui://Res_Common/";
    public static readonly string prefabsPath = "Prefabs/";
    public static readonly string audiosPath = "Audios/";
    public static readonly string clip_oh_no = audiosPath + "oh_no";
    public static readonly string clip_tiaotou = audiosPath + "tiaotou";
    
    // 数值配置表, 策划填写的正式数值文件
    public static readonly string configsPath = "Configs/";
    // 各种配置表
    public static readonly string JJCTuoLuoBasePath = configsPath + "JJCTuoLuoBase";
    public static readonly string JJCBattleBasePath = configsPath + "JJCBattleBase";
    public static readonly string JJCPlayerBasePath = configsPath + "JJCPlayerBase";
}
