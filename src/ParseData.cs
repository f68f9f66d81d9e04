using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// 把表格各行解析成配置条目: 第 0 行是成员名 (m_Id, m_Name, ...), 数据从 startRow 行开始,
/// 每行取前 maxColumn 列, 按列名写入同名字段或属性 (属性的 set 自己再拆分复合值).
/// 空单元格不写, 成员保持默认值 (字符串字段和可读写的字符串属性为空串).
/// </summary>
public class ParseData
{
    public static IList ParseObjects(Type type, string[] lines, int startRow, int maxColumn)
    {
        List<object> list = new List<object>();
        if (lines == null || lines.Length == 0)
        {
            return list;
        }

        string[] names = lines[0].Split(',');
        int columnCount = Math.Min(maxColumn, names.Length);
        MemberInfo[] members = new MemberInfo[columnCount];
        for (int c = 0; c < columnCount; c++)
        {
            string name = names[c].Trim();
            FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
            {
                members[c] = field;
                continue;
            }
            PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite)
            {
                members[c] = property;
                continue;
            }
            if (name.Length > 0)
            {
                UnityEngine.Debug.LogWarning("ParseData " + type.Name + " has no member " + name);
            }
        }

        for (int row = startRow; row < lines.Length; row++)
        {
            string[] cells = lines[row].Split(',');
            object item = Activator.CreateInstance(type);
            for (int c = 0; c < columnCount && c < cells.Length; c++)
            {
                if (members[c] == null)
                {
                    continue;
                }
                SetValue(item, members[c], cells[c]);
            }
            list.Add(item);
        }
        return list;
    }

    private static void SetValue(object item, MemberInfo member, string cell)
    {
        FieldInfo field = member as FieldInfo;
        if (field != null)
        {
            if (cell.Length == 0)
            {
                if (field.FieldType == typeof(string))
                {
                    field.SetValue(item, string.Empty);
                }
                return;
            }
            field.SetValue(item, ToValue(field.FieldType, cell));
            return;
        }
        PropertyInfo property = (PropertyInfo)member;
        if (cell.Length == 0)
        {
            // 只写的属性 (拆分复合值的 set) 遇到空单元格不调用; 可读写的字符串属性记为空串
            if (property.PropertyType == typeof(string) && property.CanRead)
            {
                property.SetValue(item, string.Empty, null);
            }
            return;
        }
        property.SetValue(item, ToValue(property.PropertyType, cell), null);
    }

    private static object ToValue(Type type, string cell)
    {
        if (type == typeof(string))
        {
            return cell;
        }
        return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
    }
}
