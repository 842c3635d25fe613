using System;

namespace ibex4.utils
{
	/// <summary>
	/// The RC4 stream cipher (as used by PDF standard security, revisions 2 and 3, and by
	/// the licence key check). Encrypting and decrypting are the same operation.
	/// </summary>
	internal class RC4
	{
		/// <summary>
		/// The cipher state: the 256-byte permutation and the two indices.
		/// </summary>
		internal class rc4_key
		{
			public byte[] state = new byte[256];
			public int x;
			public int y;
		}

		public RC4()
		{
		}

		/// <summary>
		/// Runs the key schedule: sets the state from the first key_data_len bytes of key_data.
		/// A key may be prepared again with another key.
		/// </summary>
		public void prepare_key(byte[] key_data, int key_data_len, rc4_key key)
		{
			if (key_data == null || key_data_len <= 0 || key_data_len > key_data.Length)
				throw new ArgumentException("RC4 key data must hold between 1 and " + (key_data == null ? 0 : key_data.Length) + " bytes");

			byte[] state = key.state;
			for (int i = 0; i < 256; i++)
				state[i] = (byte)i;

			key.x = 0;
			key.y = 0;

			int j = 0;
			for (int i = 0; i < 256; i++)
			{
				j = (j + state[i] + key_data[i % key_data_len]) & 0xFF;
				byte t = state[i];
				state[i] = state[j];
				state[j] = t;
			}
		}

		/// <summary>
		/// Encrypts (or decrypts) the first buffer_len bytes of buffer in place, continuing
		/// the key stream from where the key's state left it.
		/// </summary>
		public void encrypt(byte[] buffer, int buffer_len, rc4_key key)
		{
			byte[] state = key.state;
			int x = key.x;
			int y = key.y;
			int len = Math.Min(buffer_len, buffer.Length);

			for (int i = 0; i < len; i++)
			{
				x = (x + 1) & 0xFF;
				y = (y + state[x]) & 0xFF;
				byte t = state[x];
				state[x] = state[y];
				state[y] = t;
				buffer[i] ^= state[(state[x] + state[y]) & 0xFF];
			}

			key.x = x;
			key.y = y;
		}
	}
}
