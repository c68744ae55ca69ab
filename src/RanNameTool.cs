/*
 * Makes random names by joining one family name and one given name, picked uniformly from two
 * space-separated lists that the constructor reads once from the first two lines of
 * Config/NameConfig.
 */
using UnityEngine;

/// <summary>
/// 随机名字工具：姓和名来自Resources里的名字表，第一行是姓，第二行是名
/// </summary>
public class RanNameTool : ClassInstanceBase<RanNameTool>
{
    private string[] familyNames;
    private string[] givenNames;

    public RanNameTool()
    {
        string[] lines = Resources.Load<TextAsset>("Config/NameConfig").text.Split('\n');
        familyNames = lines[0].Trim().Split(' ');
        givenNames = lines[1].Trim().Split(' ');
    }

    /// <summary>
    /// 随机姓加随机名
    /// </summary>
    public string GetRandomName()
    {
        return familyNames[Random.Range(0, familyNames.Length)] + givenNames[Random.Range(0, givenNames.Length)];
    }
}
