namespace Assets.Scripts.System.Security
{
	/// <summary>
	/// Packs values into a byte array at a running offset: an int as four bytes (low byte first),
	/// a bool as one byte. Serialize returns the offset after the value; the Deserialize methods
	/// advance the offset past the value they read.
	/// </summary>
	public static class JEDataSerialization
	{
		public static int Serialize(byte[] data, int startPos, int value)
		{
			for (int i = 0; i < 4; i++)
				data[startPos + i] = (byte)(value >> (8 * i));
			return startPos + 4;
		}

		public static int Serialize(byte[] data, int startPos, bool value)
		{
			data[startPos] = (byte)(value ? 1 : 0);
			return startPos + 1;
		}

		public static int DeserializeInt(byte[] data, ref int startPos)
		{
			int value = 0;
			for (int i = 0; i < 4; i++)
				value |= data[startPos + i] << (8 * i);
			startPos += 4;
			return value;
		}

		public static bool DeserializeBool(byte[] data, ref int startPos)
		{
			return data[startPos++] != 0;
		}
	}
}
