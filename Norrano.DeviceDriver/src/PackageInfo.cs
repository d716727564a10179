using System;
using System.Globalization;

namespace Norrano.DeviceDriver
{
    /// <summary>
    /// 여러 형식(Application, Driver 등)의 정보를 비슷한 형식으로 받아들이기 위한 클래스
    /// </summary>
    public class PackageInfo : ICloneable, IEquatable<PackageInfo>
    {
        /// <summary>
        /// Every string property starts as an empty string rather than null, and the type starts as
        /// Unknown (0), the Flags value with no bits set.
        /// </summary>
        public PackageInfo()
        {
            //
            // 필드
            //
            this.DriverID = 0;
            this.DisplayName = string.Empty;
            this.PackageType = PackageTypes.Unknown;
            this.RegistryKeyView = Microsoft.Win32.RegistryView.Default;
            this.RegistryKeyPath = string.Empty;
            this.RegistryKeyName = string.Empty;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the driver ID.
        /// </summary>
        public int DriverID { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the package type.
        /// </summary>
        public PackageTypes PackageType { get; set; }

        /// <summary>
        /// Gets or sets the registry key view.
        /// </summary>
        public Microsoft.Win32.RegistryView RegistryKeyView { get; set; }

        /// <summary>
        /// Gets or sets the full path of registry key.
        /// </summary>
        public string RegistryKeyPath { get; set; }

        /// <summary>
        /// Gets or sets the name of registry key.
        /// </summary>
        public string RegistryKeyName { get; set; }

        #endregion


        #region Method

        /// <summary>
        /// Virtual so that derived package classes can return a copy of their own type.
        /// </summary>
        public virtual object Clone()
        {
            // This is a member-by-member copy. The strings are shared with the original, but they
            // cannot be changed in place, so assigning a property on the clone leaves the original
            // untouched.
            return new PackageInfo()
            {
                DriverID = this.DriverID,
                DisplayName = this.DisplayName,
                PackageType = this.PackageType,
                RegistryKeyView = this.RegistryKeyView,
                RegistryKeyPath = this.RegistryKeyPath,
                RegistryKeyName = this.RegistryKeyName,
            };
        }

        /// <summary>
        /// Two packages are equal only when all six properties match. The three enum and int fields
        /// are compared first because those checks are cheap.
        /// </summary>
        public bool Equals(PackageInfo other)
        {
            bool ret = false;

            if (this.DriverID != other.DriverID) return ret;
            if (this.RegistryKeyView != other.RegistryKeyView) return ret;
            if (this.PackageType != other.PackageType) return ret;
            // Text fields are compared ignoring case, using invariant culture, so "Foo" and "FOO"
            // count as equal. Two null strings also compare equal.
            if (string.Compare(this.DisplayName, other.DisplayName, true, CultureInfo.InvariantCulture) != 0) return ret;
            if (string.Compare(this.RegistryKeyPath, other.RegistryKeyPath, true, CultureInfo.InvariantCulture) != 0) return ret;
            if (string.Compare(this.RegistryKeyName, other.RegistryKeyName, true, CultureInfo.InvariantCulture) != 0) return ret;

            ret = true;
            return ret;
        }
        #endregion
    }

    /// <summary>
    /// <see cref="PackageInfo"/>에서 표현하는 패키지의 유형을 나타냅니다.
    /// </summary>
    [Flags]
    public enum PackageTypes
    {
        /// <summary>
        /// 알 수 없음
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// 애플리케이션
        /// </summary>
        Application = 1,
        /// <summary>
        /// 장치 드라이버
        /// </summary>
        Driver = 2,
    }
}
