/*
 * Round-trips an object through LitJson and Unity PlayerPrefs: Save writes this instance as a JSON
 * string under a key, and Load parses it back.
 */
using LitJson;
using UnityEngine;
#pragma warning disable 0414
public class RWData 
{
    public RWData()
    {
    }

    public string ToJsonString()
    {
        return JsonMapper.ToJson(this);
    }

    public void Save(string prefsKey)
    {
        PlayerPrefs.SetString(prefsKey, this.ToJsonString());
    }

    public static T Load<T>(string prefsKey) where T : new()
    {
        var jsonStr = PlayerPrefs.GetString(prefsKey);
        if (!string.IsNullOrEmpty(jsonStr))
        {
           return JsonMapper.ToObject<T>(jsonStr);
        }

        // A missing or empty key yields a default-constructed T.
        return new T();

    }

}
