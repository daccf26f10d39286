/*
 * Serializes a relay message into a fixed 8000-byte array. The constructor writes the message id
 * as a 16-bit value first, and each Set call appends its value at the cursor m_nOffset in
 * BitConverter's platform byte order. Unlike CPacketProcessSendData, there is no header, masking
 * or growth. The caller sends the first GetDataSize bytes of GetDataBuffer and must keep the total
 * within 8000 bytes.
 */
using System;
using UnityEngine;

namespace Network
{
	/// <summary>
	/// Relay 서버에 전송하는 패킷
	/// </summary>
	public class RelayData
	{
		//!< 버퍼의 사이즈를 조절
		private const int MAX_RELAY_DATA_LENGTH = 8000;
		
        private byte[]	m_arSendBuffer  = new byte[MAX_RELAY_DATA_LENGTH];
        private int		m_nOffset		= 0;
		private E_TCP_RELAY m_eRelayMsg;

		//!< 생성자
		public RelayData( E_TCP_RELAY eRelayMsg )
		{
			m_eRelayMsg = eRelayMsg;
			
			// The id occupies bytes 0 and 1, so the first payload value lands at offset 2.
			SetInt16(( Int16 ) eRelayMsg );
		}

		//!< Relay 메세지의 타입을 반환합니다
		public E_TCP_RELAY GetRelayMessageType()
		{
			return m_eRelayMsg;
		}

		//!< 전송 버퍼를 반환합니다.
		public byte[] GetDataBuffer()
		{
			// Returns the whole 8000-byte array, not a trimmed copy.
			return m_arSendBuffer;
		}

		//!< 전송 버퍼의 Index를 반환합니다.
		public int GetDataSize()
		{
			return m_nOffset;
		}

		//!< 기본 데이터 타입 : 숫자
		public void SetInt8( sbyte value )
		{
			m_arSendBuffer[ m_nOffset ] = ( byte ) value;
			m_nOffset++;
		}

		public void SetInt16( Int16 value )
		{
			byte []arData = BitConverter.GetBytes( value );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 2;
		}
		
		public void SetInt32( int value )
		{
			byte []arData = BitConverter.GetBytes( value );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 4;
		}

		public void SetInt64( long value )
		{
			byte []arData = BitConverter.GetBytes( value );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 8;
		}

		public void SetUInt8( byte value )
		{
			m_arSendBuffer[ m_nOffset ] = value;
			m_nOffset++;
		}

		public void SetUInt16( UInt16 value )
		{
			byte []arData = BitConverter.GetBytes( value );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 2;
		}

		public void SetUInt32( UInt32 value )
		{
			byte []arData = BitConverter.GetBytes( value );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 4;
		}

		public void SetUInt64( UInt64 value )
		{
			byte []arData = BitConverter.GetBytes( value );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 8;
		}


		public void SetFloat( float value )
		{
			byte []arData = BitConverter.GetBytes( value );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 4;
		}

		public void SetDouble( double value )
		{
			byte []arData = BitConverter.GetBytes( value );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 8;
		}

		//!< 기본 데이터 타입 : 배열
		public void SetVector3( Vector3 value )
		{
			// Writes x, y and z as three 4-byte floats, 12 bytes in total, in the same order that
			// CPacketProcessRecvData.GetVector3 reads them.
			byte []arData = BitConverter.GetBytes( value.x );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 4;
				
			arData = BitConverter.GetBytes( value.y );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 4;

			arData = BitConverter.GetBytes( value.z );
			Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
			m_nOffset += 4;
		}

		public void SetString( string value, int length )
		{
			if ( 0 >= length )
			{
				return;
			}

			if ( value != null )
			{
				byte[] arData = System.Text.Encoding.UTF8.GetBytes( value );
				// The field always takes length bytes: shorter text leaves the rest as the array's
				// zero bytes, and longer text is cut at length bytes. Example: "abc" with length 8
				// writes 3 bytes and advances the cursor by 8.
				if( arData.Length < length )
				{
					Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, arData.Length );
				}
				else
				{
					Array.Copy( arData, 0, m_arSendBuffer, m_nOffset, length );
				}
			}
			m_nOffset += length;
		}

		public void SetBinary( byte[] value, int length )
		{
			if ( 0 >= length )
			{
				return;
			}

			if ( value != null )
			{
				Array.Copy( value, 0, m_arSendBuffer, m_nOffset, length ) ;
			}

			// A null value still advances the cursor, reserving length zero bytes.
			m_nOffset += length;
		}
	}
}
