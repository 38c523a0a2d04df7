using System;
using System.Text;

namespace AT288Lib.Net.Exceptions
{
    /// <summary>
    /// AT288API의 작업 수행 결과 중 오류
    /// 응답코드가 <>0인 경우 해당 Exception 발생
    /// 
    /// [참조]
    /// AT288Api::ResultCode
    /// </summary>
    public class AT288Exception : Exception
    {
        ResultCode m_Result;

        /// <summary>
        /// 인스턴스 생성
        /// </summary>
        /// <param name="result">응답코드</param>
        public AT288Exception(ResultCode result)
        {
            // The code is kept as given; nothing checks that it differs from Success.
            m_Result = result;
        }

        /// <summary>
        /// 작업수행 응답코드 반환
        /// </summary>
        public ResultCode ResultCode
        {
            get { return m_Result; }
        }

        /// <summary>
        /// 오류 메시지
        /// </summary>
        public override string Message
        {
            get 
            { 
                // Message comes from ResultCodeHelper for the stored code, so two exceptions with
                // the same code always carry the same text.
                return ResultCodeHelper.GetString(m_Result);
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
