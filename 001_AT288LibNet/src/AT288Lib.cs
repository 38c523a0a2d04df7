/*
 * Wraps a Reader with a null-guarded activity check and stores one caller-supplied callback with
 * its integer parameter. The version methods hand back the string they are given, and the message
 * lookup yields null.
 */
using AT288Lib.Net.protocol;

namespace AT288Lib.Net
{
	public class AT288Lib
	{

		#region 이벤트 정의
		public delegate void AT288LibEventHandler(Reader device, int commandType, int eventType, byte[] buf, int length, int param);

		public delegate void LPRFID_EVENT_HANDLER(Reader hDevice, int nCommandType, int nEventType, byte[] lpBuffer, uint dwBufferLength, int lpParam);


		#endregion

		private AT288Lib.LPRFID_EVENT_HANDLER g_pfnRfidCallback;
		private int g_pRfidParam;

		public AT288Lib()
		{

		}


		public bool IsAction(Reader reader)
		{
			bool ret = false;

			// A null reader reports false instead of throwing.
			if (reader == null) return ret;

			ret = reader.IsAction();

			return ret;
		}

        public void RegistCallback(LPRFID_EVENT_HANDLER pCallback, int lpParam)

        {


			// Each registration overwrites the previously stored callback and parameter.
			g_pfnRfidCallback = pCallback;
			g_pRfidParam = lpParam;

		}


		public string GetSDKVersion(string lpszVersion, int nLength)
		{
			string[] szData = new string[nLength];


			GetVersion(lpszVersion, nLength);
			return lpszVersion;
		}

		public string GetVersion(string lpszVersion, int nLength)
		{

			return lpszVersion;
		}

        public string GetResMessage(int nCode, string lpszMsg, int nLength)
		{

			return null;
		}
	}
}
