/*
 * Reads the stage, skin and physics XML tables from Resources once, in the constructor, into
 * dictionaries keyed by ID. Load creates one T for each element child of the root and sets the
 * public field named by each attribute. It parses enums by name and all other types with Convert
 * under the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// 配表工具：从Resources读取关卡、皮肤、物理三张XML表，一个元素一行，属性名即字段名
/// </summary>
public class XmlTool : ClassInstanceBase<XmlTool>
{
    public Dictionary<int, StageModel> stageConfig;
    public Dictionary<int, SkinModel> skinConfig;
    public Dictionary<int, PhysicsModel> physicsConfig;

    public XmlTool()
    {
        stageConfig = Load<StageModel>("Config/StageConfig");
        skinConfig = Load<SkinModel>("Config/SkinConfig");
        physicsConfig = Load<PhysicsModel>("Config/PhysicsConfig");
    }

    /// <summary>
    /// 读取一张表，以ID为键
    /// </summary>
    private Dictionary<int, T> Load<T>(string path) where T : new()
    {
        Dictionary<int, T> config = new Dictionary<int, T>();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>(path).text);
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            if (node.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            T model = new T();
            foreach (XmlAttribute attr in node.Attributes)
            {
                // An attribute without a public field of the same name leaves field null, and the
                // next line then throws.
                FieldInfo field = typeof(T).GetField(attr.Name);
                Type type = field.FieldType;
                object value = type.IsEnum ? Enum.Parse(type, attr.Value) : Convert.ChangeType(attr.Value, type, CultureInfo.InvariantCulture);
                field.SetValue(model, value);
            }
            // Each T needs an int field named ID, and a repeated ID makes Add throw.
            config.Add((int)typeof(T).GetField("ID").GetValue(model), model);
        }
        return config;
    }
}
