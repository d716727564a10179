using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Globalization;
using CsvHelper;
using CsvHelper.Configuration;

namespace Norrano.DeviceDriver
{
    /// <summary>
    /// <see cref="PackageInfo"/>를 관리하는 클래스
    /// </summary>
    public class PackageInfoAssistant
    {
        #region Constants

        /// <summary>
        /// 여러 형식의 앱 정보가 작성된 파일을 감싸는 폴더의 이름
        /// </summary>
        public const string TXT_DRIVER_DATA_FOLDER_NAME = "Drvdata";

        /// <summary>
        /// 여러 형식의 앱 정보가 든 파일의 이름
        /// </summary>
        public const string TXT_APP_INFO_FILE_NAME = "Package.csv";

        #endregion


        #region Constructor
        /// <summary>
        /// <see cref="PackageInfoAssistant"/> 클래스를 초기화합니다.
        /// </summary>
        public PackageInfoAssistant()
        {
            //
            // 필드 초기화
            //

            // 경로 초기화
            string executionDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The file is resolved next to the executing assembly, not the working directory. For
            // example, an assembly in C:\App gives C:\App\Drvdata\Package.csv.
            this.FilePath = Path.Combine(executionDir, TXT_DRIVER_DATA_FOLDER_NAME, TXT_APP_INFO_FILE_NAME);
        }
        #endregion


        #region Properties
        /// <summary>
        /// 관리할 목록을 담고 있는 파일 경로를 가져오거나 설정합니다.
        /// </summary>
        public string FilePath { get; set; }
        #endregion


        #region Methods
        /// <summary>
        /// 지정된 파일에서, 관리할 앱 정보 목록을 읽어 옵니다.
        /// </summary>
        /// <param name="pAppInfos">읽을 앱 정보의 목록.</param>
        public void Read(ref List<PackageInfo> pAppInfos)
        {
            string filePath = string.Empty;

            // 유효성 검사
            if (pAppInfos == null) return;

            // 리스트 초기화
            if (pAppInfos.Count > 0) pAppInfos.Clear();
            // The list has already been cleared at this point. So an empty path or a missing file
            // leaves the caller with an empty list rather than an exception.
            if (string.IsNullOrEmpty(this.FilePath)) return;

            // 지정된 경로에서 앱 리스트 파일 검색
            filePath = this.FilePath;
            if (!File.Exists(filePath)) return;

            using (StreamReader stream = new StreamReader(filePath))
            using (CsvReader reader = new CsvReader(stream, CultureInfo.InvariantCulture, false))
            {
                // With CsvHelper's default configuration, the file needs a header row whose names
                // match the PackageInfo properties. Records are produced lazily, so they must be
                // enumerated before the reader is disposed.
                var records = reader.GetRecords<PackageInfo>();

                // Each record is cloned so the list holds its own instances rather than the ones
                // the reader produced.
                foreach (var r in records) pAppInfos.Add((PackageInfo)r.Clone());
            }

            return;
        }

        /// <summary>
        /// 앱 리스트 파일에 지정한 앱 정보가 포함되어 있는지를 검사합니다.
        /// </summary>
        /// <param name="targetAppInfo">검사할 앱 정보</param>
        /// <returns>포함되어 있는지 여부</returns>
        public bool IsExist(PackageInfo targetAppInfo)
        {
            return false;
        }
        #endregion
    }
}
