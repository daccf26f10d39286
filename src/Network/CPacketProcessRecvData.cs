/*
 * Reads typed values in order from a private copy of a received packet body, moving a single read
 * cursor m_nOffset forward as each value is taken. Numbers come from BitConverter in the
 * platform's byte order, and strings are UTF-8 text of a byte length the caller gives. Each reader
 * first checks how many bytes are left. When too few remain, or no body was given, it returns 0, a
 * zero vector, an empty string or null and leaves the cursor where it was, so callers must read
 * fields in the exact order and sizes the sender wrote them.
 */
using System;
using UnityEngine;

namespace Network
{
	//!< 패킷 프로세스 처리용
	public class CPacketProcessRecvData
	{
		private byte[] m_arPacketBuffer		= null;
		private int m_nOffset				= 0;
		/// <summary>
		/// Valid byte count of the copied body; every reader compares m_nLength - m_nOffset, the
		/// number of unread bytes, against the size it needs.
		/// </summary>
		private int m_nLength				= 0;

		//!< 생성자
		public CPacketProcessRecvData(byte[] arPacketBody)
		{
			m_nOffset		= 0;
			m_nLength		= 0;

			m_arPacketBuffer = null;
			if (arPacketBody != null)
			{
				m_nLength = arPacketBody.Length;
				m_arPacketBuffer = new byte[m_nLength];
				// Because the body is copied, later changes to the caller's array do not affect
				// what is read.
				Array.Copy(arPacketBody, m_arPacketBuffer, m_nLength);
			}
		}


		//!< 기본 데이터 타입 : 숫자
		public sbyte GetInt8()
		{
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 1)
			{
				return 0;
			}
			sbyte value = unchecked((sbyte)m_arPacketBuffer[m_nOffset]);
			m_nOffset++;
			return value;
		}

		public short GetInt16()
		{
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 2)
			{
				return 0;
			}
			short value = System.BitConverter.ToInt16(m_arPacketBuffer, m_nOffset);
			m_nOffset += 2;
			return value;
		}

		public int GetInt32()
		{
			// Example: with 6 bytes, the first GetInt32 moves the cursor to 4; a second GetInt32
			// sees only 2 bytes left, returns 0 and stays at 4, so a following GetInt16 still
			// reads the last two bytes.
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 4)
			{
				return 0;
			}
			int value = System.BitConverter.ToInt32(m_arPacketBuffer, m_nOffset);
			m_nOffset += 4;
			return value;
		}

		public long GetInt64()
		{
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 8)
			{
				return 0;
			}
			Int64 value = System.BitConverter.ToInt64(m_arPacketBuffer, m_nOffset);
			m_nOffset += 8;
			return value;
		}

		public byte GetUInt8()
		{
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 1)
			{
				return 0;
			}
			byte value = m_arPacketBuffer[m_nOffset];
			m_nOffset++;
			return value;
		}

		public ushort GetUInt16()
		{
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 2)
			{
				return 0;
			}
			ushort value = System.BitConverter.ToUInt16(m_arPacketBuffer, m_nOffset);
			m_nOffset += 2;
			return value;
		}

		public uint GetUInt32()
		{
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 4)
			{
				return 0;
			}
			uint value = System.BitConverter.ToUInt32(m_arPacketBuffer, m_nOffset);
			m_nOffset += 4;
			return value;
		}

		public ulong GetUInt64()
		{
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 8)
			{
				return 0;
			}
			UInt64 value = System.BitConverter.ToUInt64(m_arPacketBuffer, m_nOffset);
			m_nOffset += 8;
			return value;
		}


		public float GetFloat()
		{
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 4)
			{
				return 0;
			}
			float value = System.BitConverter.ToSingle(m_arPacketBuffer, m_nOffset);
			m_nOffset += 4;
			return value;
		}

		public double GetDouble()
		{
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 8)
			{
				return 0;
			}
			double value = System.BitConverter.ToDouble(m_arPacketBuffer, m_nOffset);
			m_nOffset += 8;
			return value;
		}
		

		//!< 기본 데이터 타입 : 배열
		public Vector3 GetVector3()
		{
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < 12)
			{
				return Vector3.zero;
			}
			Vector3 value = Vector3.zero;
			value.x = System.BitConverter.ToSingle(m_arPacketBuffer, m_nOffset);
			m_nOffset += 4;
			value.y = System.BitConverter.ToSingle(m_arPacketBuffer, m_nOffset);
			m_nOffset += 4;
			value.z = System.BitConverter.ToSingle(m_arPacketBuffer, m_nOffset);
			m_nOffset += 4;
			return value;
		}

		public string GetString(int nLength)
		{
			string value = string.Empty;
			// A count of 0 passes this check and yields an empty string without moving the cursor.
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < nLength)
			{
				return value;
			}

            value = System.Text.Encoding.UTF8.GetString(m_arPacketBuffer, m_nOffset, nLength);
            m_nOffset += nLength;

			return value;
		}

		public byte[] GetBinary(int nLength)
		{
			byte[] value = null;
			// Unlike GetString, a zero or negative count returns null here.
			if (null == m_arPacketBuffer || m_nLength - m_nOffset < nLength || 0 >= nLength)
			{
				return value;
			}
			value = new byte[nLength];
			Array.Copy(m_arPacketBuffer, m_nOffset, value, 0, nLength);
			m_nOffset += nLength;
			return value;
		}
	}
}
