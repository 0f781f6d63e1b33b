/*
 * Loads a Config/<name>.xml table into rows of T, stored by ID and also in file order. Instance
 * serves the default table named after T, and GetInstance serves other files with the same row
 * type. Both read the file again when XmlManager.GameResRoot differs from the root recorded at
 * load time. The non-generic ConfigVO is a row base that fills its public settable properties from
 * attributes of the same name by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using Mellalia.Xml;

/// <summary>
/// 一张配置表：资源目录下 Config/表名.xml 的各行（根元素的子元素），
/// 每行 new 一个 T，CopyFrom 读列，按 ID 存放。表名默认为类名去掉末尾的 VO。
/// </summary>
public class ConfigVO<T> where T : TableVO, new()
{
    /// <summary>
    /// Static fields are per closed generic type, so each T has its own default table and its own
    /// named cache.
    /// </summary>
    private static ConfigVO<T> m_Instance;

    /// <summary>
    /// 按表名缓存的表（同一种行、不同文件，如 wing_1、wing_2）
    /// </summary>
    private static Dictionary<string, ConfigVO<T>> m_NamedInstances = new Dictionary<string, ConfigVO<T>>();

    private string m_TableName;

    /// <summary>
    /// 读表时的资源目录；目录换了就重新读
    /// </summary>
    private string m_ResRoot;

    private DictionaryView<int, T> m_Datas = new DictionaryView<int, T>();

    /// <summary>
    /// 表里的顺序
    /// </summary>
    private ListView<T> m_DataList = new ListView<T>();

    public static ConfigVO<T> Instance
    {
        get
        {
            // Comparing against the root recorded at load time means a change of resource
            // directory forces a fresh read without an explicit Reload.
            if (m_Instance == null || m_Instance.m_ResRoot != XmlManager.GameResRoot)
            {
                m_Instance = new ConfigVO<T>(GetDefaultTableName());
            }

            return m_Instance;
        }
    }

    /// <summary>
    /// 指定表名的表
    /// </summary>
    public static ConfigVO<T> GetInstance(string tableName)
    {
        ConfigVO<T> config = null;
        // A cached table read under another root is replaced in the dictionary rather than kept
        // beside the new one.
        if (!m_NamedInstances.TryGetValue(tableName, out config) || config.m_ResRoot != XmlManager.GameResRoot)
        {
            config = new ConfigVO<T>(tableName);
            m_NamedInstances[tableName] = config;
        }

        return config;
    }

    /// <summary>
    /// 丢掉已读的表，下次用到时重新读文件
    /// </summary>
    public static void Reload()
    {
        // Only drops references; the files are read again by the next Instance or GetInstance call
        // that needs them.
        m_Instance = null;
        m_NamedInstances.Clear();
    }

    private static string GetDefaultTableName()
    {
        string name = typeof(T).Name;
        if (name.EndsWith("VO"))
        {
            // For BossInfoVO the table is Config/BossInfo.xml; a type name not ending in VO is
            // used whole.
            name = name.Substring(0, name.Length - 2);
        }

        return name;
    }

    public ConfigVO(string tableName)
    {
        m_TableName = tableName;
        Load();
    }

    private void Load()
    {
        // The root is recorded before the file is read, so a missing table is cached empty under
        // this root and not retried until the root changes or Reload runs.
        m_ResRoot = XmlManager.GameResRoot;
        XElement xml = XmlManager.GetGameResXml(string.Format("Config/{0}.xml", m_TableName));
        if (xml == null)
        {
            MUDebug.LogError("ConfigVO: no table Config/" + m_TableName + ".xml");
            return;
        }

        List<XElement> rows = xml.Elements();
        for (int i = 0; i < rows.Count; i++)
        {
            T data = new T();
            data.CopyFrom(rows[i]);

            // 同一个 ID 出现两次时保留先出现的一行
            if (m_Datas.ContainsKey(data.ID))
            {
                MUDebug.LogError("ConfigVO: " + m_TableName + " repeated ID " + data.ID);
                continue;
            }

            m_Datas.Add(data.ID, data);
            m_DataList.Add(data);
        }
    }

    /// <summary>
    /// 按 ID 取一行，没有时为 null
    /// </summary>
    public T GetData(int id)
    {
        T data = null;
        m_Datas.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// 全部行，按 ID
    /// </summary>
    public DictionaryView<int, T> GetData()
    {
        return m_Datas;
    }

    /// <summary>
    /// 全部行，按表里的顺序
    /// </summary>
    public ListView<T> GetDataList()
    {
        return m_DataList;
    }
}

/// <summary>
/// 列直接对应公有属性的行（属性名即列名），由 ConfigVO&lt;T&gt; 读取
/// </summary>
public class ConfigVO : TableVO
{
    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);

        // Touches only public instance properties that have a setter and a same-named attribute. A
        // property whose attribute is absent keeps its initial value. Property types other than
        // int, long, float, double and string are skipped.
        PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
        for (int i = 0; i < properties.Length; i++)
        {
            PropertyInfo property = properties[i];
            if (!property.CanWrite || !xml.HasAttribute(property.Name))
            {
                continue;
            }

            if (property.PropertyType == typeof(int))
            {
                property.SetValue(this, xml.GetAttributeInt(property.Name));
            }
            else if (property.PropertyType == typeof(long))
            {
                property.SetValue(this, xml.GetAttributeLong(property.Name));
            }
            else if (property.PropertyType == typeof(float))
            {
                property.SetValue(this, xml.GetAttributeFloat(property.Name));
            }
            else if (property.PropertyType == typeof(double))
            {
                property.SetValue(this, xml.GetAttributeDouble(property.Name));
            }
            else if (property.PropertyType == typeof(string))
            {
                property.SetValue(this, xml.GetAttributeStr(property.Name));
            }
        }
    }
}
