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

		/// <summary>
		/// Writes how many values the enum has, then for each value the int saved under the prefix
		/// and the value's name (missing when nothing is saved there; a bool counts as 1 or 0).
		/// </summary>
		public static int SerializeSaved(byte[] data, int startPos, string prefix, global::System.Type enumType, int missing = 0)
		{
			string[] names = global::System.Enum.GetNames(enumType);
			startPos = Serialize(data, startPos, names.Length);
			foreach (string name in names)
				startPos = Serialize(data, startPos, JEDataAccess.GetInt(prefix + name, missing));
			return startPos;
		}

		/// <summary>
		/// Reads what SerializeSaved wrote back into the saved store: a value overwrites the local one,
		/// a value equal to missing removes the local key, and values beyond the enum's are read past.
		/// </summary>
		public static int DeserializeSaved(byte[] data, int startPos, string prefix, global::System.Type enumType, int missing = 0)
		{
			string[] names = global::System.Enum.GetNames(enumType);
			int count = DeserializeInt(data, ref startPos);
			for (int i = 0; i < count; i++)
			{
				int value = DeserializeInt(data, ref startPos);
				if (i >= names.Length)
					continue;
				if (value != missing)
					JEDataAccess.SetInt(prefix + names[i], value);
				else
					JEDataAccess.DeleteKey(prefix + names[i]);
			}
			return startPos;
		}
	}
}
