/*
 * Base for config tables: subclasses override Load and call DoLoadFile, which reads a CSV into a
 * dictionary keyed by each row's m_Id.
 */
using UnityEngine;
using 
    System.Collections;
using System.Collections.Generic;
using Sniper.FileType;

public class ConfigFile
{
    public virtual void Load(ConfigFileInfo fileInfo)
    {
        // do nothing here
    }

	protected Dictionary<int, T> DoLoadFile<T>(ConfigFileInfo fileInfo) where T: Sniper.FileType.ConfigItem.ConfigItem
    {
        Dictionary<int, T> dict = new Dictionary<int, T>();
        try
        {
			string[] strArray = TxtReadUtil.ReadExternalCSVFilePathBySplit(fileInfo.LocalPath);
			if (strArray == null || strArray.Length == 0) {
				Debug.LogError("no content " + fileInfo.Name);
				return dict;
			}

			int maxColumn = System.Convert.ToInt32(strArray[1].Split(',')[0]);
			
			var list = ParseData.ParseObjects(typeof(T), strArray, 2, maxColumn);
			foreach (T item in list)
			{
				// A duplicate id is logged and the first row with that id is kept.
				if (dict.ContainsKey(item.m_Id))
				{
					Debug.LogError(fileInfo.Name + " " + item.m_Id + "error ");
				} 
				else
				{
					dict.Add(item.m_Id, item);
				}
			}
		}
		catch (System.Exception ex)
		{
			// Any failure is logged, and the rows added so far are still returned.
			Debug.LogException(ex);
		}
		return dict;
	}
}
