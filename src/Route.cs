/*
 * Keeps the fixed level and material path strings together in one static class, so callers use
 * names rather than literal paths; because they are consts, their values are built into each
 * caller when it is compiled.
 */
using UnityEngine;
/// <summary>
/// 全局路径
/// </summary>
public static class  Route 
{

    //关卡路径
    public const string level_1_Path = "Level/level1";
    /// <summary>
    /// Each level path follows the pattern Level/levelN, with N running from 1 to 10 and matching
    /// the number in the constant's name.
    /// </summary>
    public const string level_2_Path = "Level/level2";
    public const string level_3_Path = "Level/level3";
    public const string level_4_Path = "Level/level4";
    public const string level_5_Path = "Level/level5";
    public const string level_6_Path = "Level/level6";
    public const string level_7_Path = "Level/level7";
    public const string level_8_Path = "Level/level8";
    public const string level_9_Path = "Level/level9";
    public const string level_10_Path = "Level/level10";

    //材质文件的路径
    public const string Materials_Path_cj1 = "Materials/cj1";
    /// <summary>
    /// Material paths come in groups of three: a base name, then the same name with _2 and _3
    /// suffixes.
    /// </summary>
    public const string Materials_Path_cj1_2 = "Materials/cj1_2";
    public const string Materials_Path_cj1_3 = "Materials/cj1_3";

    public const string Materials_Path_cj2 = "Materials/cj2";
    public const string Materials_Path_cj2_2 = "Materials/cj2_2";
    public const string Materials_Path_cj2_3 = "Materials/cj2_3";

    public const string Materials_Path_cj3 = "Materials/cj3";
    public const string Materials_Path_cj3_2 = "Materials/cj3_2";
    public const string Materials_Path_cj3_3 = "Materials/cj3_3";

    public const string Materials_Path_cj8 = "Materials/cj8";
    public const string Materials_Path_cj8_2 = "Materials/cj8_2";
    public const string Materials_Path_cj8_3 = "Materials/cj8_3";
}
