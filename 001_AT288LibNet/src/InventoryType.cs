using System;

namespace AT288Lib.Net
{
    /// <summary>
    /// 태그 스캔 방식을 정의하기 위한 열거형
    /// </summary>
    public enum InventoryType
    {
        /// <summary>
        /// 기본 스캔방식
        /// </summary>
        Multiple = 0,

        /// <summary>
        /// 단일 태그 검사
        /// </summary>
        Single,
     
        /// <summary>
        /// 선정된 태그의 메모리를 스캔
        /// </summary>
        /// <remarks>.AT288Api.SelectTag()</remarks>
        /// <seealso cref="AT288Api.SelectTag()"/>
        Filter
    }
}
