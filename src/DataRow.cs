/*
 * Splits one tab-separated line into string cells; each Pull removes the first cell and converts
 * it, so callers must pull in column order.
 */
using System;
using System.Collections.Generic;

public class DataRow : List<string>
{
	public DataRow(string data)
	{
		AddRange(data.Split('\t'));
	}

	public string Pull()
	{
		string result = base[0];
		RemoveAt(0);
		return result;
	}

	public byte Pull(byte t)
	{
		return Convert.ToByte(Pull());
	}

	public ushort Pull(ushort t)
	{
		return Convert.ToUInt16(Pull());
	}

	/// <summary>
	/// Reads the cell as an integer, and any nonzero value gives true.
	/// </summary>
	public bool Pull(bool t)
	{
		return Convert.ToBoolean(Pull(1));
	}

	public uint Pull(uint t)
	{
		return Convert.ToUInt32(Pull());
	}

	public int Pull(int t)
	{
		return Convert.ToInt32(Pull());
	}

	public float Pull(float t)
	{
		return float.Parse(Pull(), System.Globalization.CultureInfo.InvariantCulture);
	}

	public Enum Pull(Enum t)
	{
		return (Enum)Enum.Parse(t.GetType(), Pull());
	}
}
