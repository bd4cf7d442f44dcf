using System.Collections.Generic;

public class DataTable : List<DataRow>
{
	public DataTable(string data)
	{
		string[] array = data.Split('\n');
		for (int i = 0; i < array.Length; i++)
		{
			// Lines starting with "//" are comments. Trim first drops a trailing '\r' and any indent.
			string line = array[i].Trim();
			if (!line.StartsWith("//") && !string.IsNullOrEmpty(line))
			{
				Add(new DataRow(line));
			}
		}
	}
}
