using System.Collections.Generic;

public class DataTable : List<DataRow>
{
	public DataTable(string data)
	{
		string[] array = data.Split('\n');
		for (int i = 0; i < array.Length; i++)
		{
			// Lines starting with "//" are comments. Trim also drops a trailing '\r'.
			if (!array[i].StartsWith("//") && !string.IsNullOrEmpty(array[i]))
			{
				Add(new DataRow(array[i].Trim()));
			}
		}
	}
}
