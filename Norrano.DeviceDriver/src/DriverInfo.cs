namespace Norrano.DeviceDriver
{
    /// <summary>
    /// 드라이버 정보를 나타냅니다.
    /// </summary>
    class DriverInfo
    {
        /// <summary>
        /// <see cref="DriverInfo"/> 클래스의 새 인스턴스를 초기화합니다.
        /// </summary>
        public DriverInfo()
        {

        }
    }


    /// <summary>
    /// Holds no state, and its constructor does nothing.
    /// </summary>
    class DriverInfoAssistant
    {
        /// <summary>
        /// <see cref="DriverInfoAssistant"/> 클래스의 새 인스턴스를 초기화합니다.
        /// </summary>
        public DriverInfoAssistant()
        {

        }
    }
}
