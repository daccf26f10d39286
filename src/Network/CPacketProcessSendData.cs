/*
 * Builds an outgoing TCP packet in a growable byte buffer: an 8-byte header slot is reserved at
 * the start, the Set methods append typed values after it, and GetSendBuffer seals the packet.
 * Sealing XORs every body byte with a random per-packet mask and appends the mask itself. It then
 * fills the header with a fixed-length byte, the total length, the message id and the mask. All
 * Set calls must come before GetSendBuffer. GetSendBufferSize gives the byte count to send only
 * after sealing, because the array is longer than the packet.
 */
using UnityEngine;
using System;

namespace Network
{
	//!< 패킷 송신 중 처리용
	public class CPacketProcessSendData
	{
		/// <summary>
		/// Guards sealing so that a second GetSendBuffer call does not XOR the body again, which
		/// would undo the mask.
		/// </summary>
		private bool m_bFinished = false;
		private	const int PACKETHEADER_LENGTH			= 8;
		private const int PACKET_SENDBUFFER_INCREASE_LENGTH	= 2048;
		private byte[] m_arSendBuffer = null;
		private int m_nOffset = 0;

		// 패킷 정보
		private byte m_byFixedLength = 0;								// 고정 데이터 길이
		private Int32 m_nPacketLength = 0;								// 패킷 길이 ( byLength의 길이와 같은 값 )
		private Int16 m_shPacketMessage;								// 패킷 메세지
		private byte m_byPacketMask = 0;								// 패킷 Mask ( 1 ~ 254 )

		
		public CPacketProcessSendData( E_TCPPACKET ePacketMsg )
		{
			m_byFixedLength = 0;
			m_nPacketLength = 0;
			m_shPacketMessage = ( short )ePacketMsg;
			// Range(1, 255) on ints excludes the upper bound and yields 1 to 254, so the mask fits
			// a byte and is never 0, which would leave the body bytes unchanged.
			m_byPacketMask = Convert.ToByte( UnityEngine.Random.Range( 1, 255 ) );

			// Writing starts past the header so that bytes 0 to 7 stay free for Finished to fill.
			m_nOffset = PACKETHEADER_LENGTH;
			IncreaseBuffer();
		}

		/// <summary>
		/// 버퍼 공간 증가
		/// </summary>
		private void IncreaseBuffer()
		{
			if( m_arSendBuffer == null )
			{
				m_arSendBuffer = new byte[PACKET_SENDBUFFER_INCREASE_LENGTH];
				m_arSendBuffer.Initialize();
			}
			else
			{
				// Grows by a fixed 2048 bytes and copies the old contents. The fixed-size setters
				// call this once, which is enough because no single value exceeds 8 bytes, while
				// SetString and SetBinary loop until the requested length fits.
				byte[] newBuffer = new byte[m_arSendBuffer.Length + PACKET_SENDBUFFER_INCREASE_LENGTH];
				newBuffer.Initialize();
				System.Array.Copy( m_arSendBuffer, newBuffer, m_arSendBuffer.Length );
				m_arSendBuffer = newBuffer;
			}
		}

		/// <summary>
		/// 서버에 보낼 버퍼를 정리한다.
		/// </summary>
		private void Finished()
		{
			if( m_bFinished )
				return;

			m_bFinished = true;

			for( int i = PACKETHEADER_LENGTH; i < m_nOffset; ++i )
			{
				m_arSendBuffer[i] = Convert.ToByte( m_byPacketMask ^ m_arSendBuffer[i] );
			}
			// The mask byte is appended after the XOR, so it stays plain and is counted in the
			// length. Example: 3 body bytes end at offset 11, and after this step the offset and
			// the length are both 12.
			SetUInt8( m_byPacketMask );
			m_nPacketLength = m_nOffset;

			// 리틀 인디안 Network Byte로 변환
			m_arSendBuffer[0] = m_byFixedLength;

			// Resulting header layout: byte 0 is the fixed length, bytes 1 to 4 the total length,
			// bytes 5 and 6 the message id and byte 7 the mask, with each multi-byte field in
			// BitConverter's platform byte order.
			byte[] arData = BitConverter.GetBytes( m_nPacketLength );
			Array.Copy( arData, 0, m_arSendBuffer, 1, 4 );

			// 리틀 인디안 Network Byte로 변환
			arData = BitConverter.GetBytes( m_shPacketMessage );
			Array.Copy( arData, 0, m_arSendBuffer, 5, 2 );

			m_arSendBuffer[ 7 ] = m_byPacketMask;
		}

		public byte[] GetSendBuffer()
		{
			Finished();

			return m_arSendBuffer;
		}

		public int GetSendBufferSize()
		{
			// Before GetSendBuffer is called, this count does not include the trailing mask byte.
			return m_nOffset;
		}

		//!< 패킷 프로세스 : 기본 데이터 숫자 타입
		public void SetInt8( sbyte value )
		{
			if( m_arSendBuffer == null || m_arSendBuffer.Length - m_nOffset < 1 )
			{
				IncreaseBuffer();
			}
			m_arSendBuffer[ m_nOffset ] = ( byte )value;
			m_nOffset++;
		}

		public void SetInt16( Int16 value )
		{
			if ( m_arSendBuffer == null || m_arSendBuffer.Length - m_nOffset < 2 )
			{
				IncreaseBuffer();
			}
			Byte []arData = BitConverter.GetBytes( value );
			
			// 리틀 인디안 Network Byte로 변환
			
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 2;
		}
		
		public void SetInt32( int value )
		{
			if ( m_arSendBuffer == null || m_arSendBuffer.Length - m_nOffset < 4 )
			{
				IncreaseBuffer();
			}
			byte []arData = BitConverter.GetBytes( value );

			// 리틀 인디안 Network Byte로 변환

			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 4;
		}

		public void SetInt64( long value )
		{
			if ( m_arSendBuffer == null || m_arSendBuffer.Length - m_nOffset < 8 )
			{
				IncreaseBuffer();
			}
			byte []arData = BitConverter.GetBytes( value );

			// 리틀 인디안 Network Byte로 변환

			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 8;
		}

		public void SetUInt8( byte value )
		{
			if ( m_arSendBuffer == null || m_arSendBuffer.Length - m_nOffset < 1 )
			{
				IncreaseBuffer();
			}
			m_arSendBuffer[ m_nOffset ] = value;
			m_nOffset++;
		}

		public void SetUInt16( UInt16 value )
		{
			if (m_arSendBuffer == null || m_arSendBuffer.Length - m_nOffset < 2 )
			{
				IncreaseBuffer();
			}
			byte []arData = BitConverter.GetBytes( value );

			// 리틀 인디안 Network Byte로 변환

			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 2;
		}

		public void SetUInt32( UInt32 value )
		{
			if (m_arSendBuffer == null || m_arSendBuffer.Length - m_nOffset < 4 )
			{
				IncreaseBuffer();
			}
			byte []arData = BitConverter.GetBytes( value );

			// 리틀 인디안 Network Byte로 변환

			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 4;
		}

		public void SetUInt64( UInt64 value )
		{
			if ( m_arSendBuffer == null || m_arSendBuffer.Length - m_nOffset < 8 )
			{
				IncreaseBuffer();
			}
			byte []arData = BitConverter.GetBytes( value );

			// 리틀 인디안 Network Byte로 변환

			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 8;
		}


		public void SetFloat( float value )
		{
			if ( m_arSendBuffer == null || m_arSendBuffer.Length - m_nOffset < 4 )
			{
				IncreaseBuffer();
			}
			byte []arData = BitConverter.GetBytes( value );

			// 리틀 인디안 Network Byte로 변환
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 4;
		}

		public void SetDouble( double value )
		{
			if ( m_arSendBuffer == null || m_arSendBuffer.Length - m_nOffset < 8 )
			{
				IncreaseBuffer();
			}
			byte []arData = BitConverter.GetBytes( value );

			// 리틀 인디안 Network Byte로 변환
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 8;
		}

		//!< 패킷 프로세스 : 기본 데이터 타입 : 배열
		public void SetString( string value, int length )
		{
			if ( 0 >= length )
			{
				return;
			}

			if ( m_arSendBuffer == null )
			{
				IncreaseBuffer();
			}

			// Example: SetString("ab", 4) copies the two UTF-8 bytes and skips two still-zero
			// bytes, so the field always takes exactly length bytes. Longer text is cut at length
			// bytes, and a null value leaves the whole field zero.
			while( m_arSendBuffer.Length - m_nOffset < length )
			{
				IncreaseBuffer();
			}

			if ( value != null )
			{
				byte[] arData = System.Text.Encoding.UTF8.GetBytes( value );
				System.Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, Math.Min( arData.Length, length ) );
			}
			m_nOffset += length;
		}

		public void SetBinary( byte[] value, int length )
		{
			if ( 0 >= length )
			{
				return;
			}

			if ( m_arSendBuffer == null )
			{
				IncreaseBuffer();
			}

			while( m_arSendBuffer.Length - m_nOffset < length )
			{
				IncreaseBuffer();
			}

			if ( value != null )
			{
				System.Array.Copy( value, 0, m_arSendBuffer, m_nOffset, length ) ;
			}
			m_nOffset += length;
		}
	}

}//!< end namespace Network
