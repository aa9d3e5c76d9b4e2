using UnityEngine;

public static class CLocalSaver
{
    static public void SetString(string in_Key, string in_Value)
    {
        PlayerPrefs.SetString(in_Key, in_Value);
#if UNITY_WEBGL
        GameSaver.FlushRequest();
#endif
    }

    static public string GetString(string in_Key)
    {
        return PlayerPrefs.GetString(in_Key);
    }

    static public void DeleteKey(string in_Key)
    {
        PlayerPrefs.DeleteKey(in_Key);
#if UNITY_WEBGL
        GameSaver.FlushRequest();
#endif
    }

    public static void Flush()
    {
        PlayerPrefs.Save();
    }
}
