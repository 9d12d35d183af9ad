/*
 * Attribute that attaches a description string to enum members or fields; HNPropertiesUtils reads
 * it back through reflection.
 */
using System;

/// <summary>
/// 饰符介绍
/// </summary>
[AttributeUsage
    (
    AttributeTargets.Enum | 
    AttributeTargets.Field)]
public class HNPropertiesDesc : Attribute
{
    public HNPropertiesDesc(string des)
    {
        Desc = des;
    }

    /// <summary>
    /// 描述
    /// </summary>
    public string Desc { get; private set; }
}
