using System.Reflection;
using UnityEngine;
/// <summary>
/// Stores each public field of an object as its own PlayerPrefs key named "name.field".
/// </summary>
public class PlayerPrefsExtend
{
    /// <summary>
    /// 保存一个对象
    /// </summary>
    public static void Save(string name,object o)
    {
       // A null object throws here before anything is saved.
       var type=o.GetType();
        FieldInfo[] fieldInfo = type.GetFields();
        for (int i = 0; i < fieldInfo.Length; i++)
        {
            var fieldname = name + "." + fieldInfo[i].Name;
            // Matches on the CLR type name, so only String, Int32, Int64 and Single ever hit;
            // other types are skipped silently.
            switch (fieldInfo[i].FieldType.Name)
            {

                case "String":
                    // A null string field is saved as an empty string.
                    PlayerPrefs.SetString(fieldname,System.Convert.ToString(fieldInfo[i].GetValue(o)));
                    break;
                case "Int32":
                case "Int64":
                case "Int":
                case "uInt":
                    PlayerPrefs.SetInt(fieldname, System.Convert.ToInt32(fieldInfo[i].GetValue(o)));
                    break;
                case "Single":
                case "Float":
                    PlayerPrefs.SetFloat(fieldname, (float)fieldInfo[i].GetValue(o));
                    break;
                default:
                   
                    break;
            }
        }
    }
    /// <summary>
    /// 获得保存对象
    /// </summary>
    public static T GetValue<T>(string name) where T:new()
    {
        
       var t= new T();
        var type = t.GetType();
        FieldInfo[] fieldInfo = type.GetFields();
        for (int i = 0; i < fieldInfo.Length; i++)
        {
            var fieldname = name + "." + fieldInfo[i].Name;
            switch (fieldInfo[i].FieldType.Name)
            {

                case "String":
                    fieldInfo[i].SetValue(t,PlayerPrefs.GetString(fieldname));
                    break;
                case "Int32":
                case "Int64":
                case "Int":
                case "uInt":
                    fieldInfo[i].SetValue(t, System.Convert.ChangeType(PlayerPrefs.GetInt(fieldname), fieldInfo[i].FieldType));
                    break;
                case "Single":
                case "Float":
                    fieldInfo[i].SetValue(t, PlayerPrefs.GetFloat(fieldname));
                    break;
                default:
                    break;
            }
        }
        return t;
    }
}
