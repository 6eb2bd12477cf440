/*
 * Holds the updater's user-facing text as static strings, with built-in Korean defaults, and
 * reloads them from the shared Language singleton. SetLanguage picks a language, either the one
 * passed in or one read from the registry, and then re-reads every string by its resource key.
 * ConvertResCode turns updater result codes into those strings. Because the fields are static,
 * callers read them directly, and they only reflect the chosen language after SetLanguage has run.
 */
using CommonLib;

namespace Updater
{
    public class UpdaterLanguage
    {
        /// <summary>
        /// These defaults apply until SetLanguage runs, which overwrites all of them.
        /// </summary>
        static public string m_strDaily = "매일";
        static public string m_strWeekly = "매주";
        static public string m_StrMonthly = "매월";
        static public string m_strAutoUpdate = "자동 업데이트";
        static public string m_strUseAutoDate = "자동 업데이트 설정";

        static public string m_strSunday = "일요일";
        static public string m_strMonday = "월요일";
        static public string m_strTuesday = "화요일";
        static public string m_strWednesday = "수요일";
        static public string m_strThursday = "목요일";
        static public string m_strFriday = "금요일";
        static public string m_strSaturday = "토요일";

        static public string m_strModel = "모델";
        static public string m_strVersion = "버전";
        static public string m_strStatus = "상태";

        static public string m_strInstalledList = "설치 목록";

        static public string m_strAlreadyInstalledLastestVer = "이미 최신버전이 설치되어 있습니다.";
        static public string m_strNetworkError = "네트워크 에러";
        static public string m_strErrorGetFile = "파일을 받지 못하였습니다.";
        static public string m_strUpdaterServerError = "업데이트 서버 에러";

        static public string m_strUpdate = "업데이트";

        /// <summary>
        /// Holds no instance state; constructing one only runs the static reload with UNKNOWN, so
        /// the registry setting decides the language.
        /// </summary>
        public UpdaterLanguage()
        {            
            SetLanguage(LANGUAGE_TYPE.UNKNOWN);
        }
        /// <summary>
        /// Sets the model type to UC first; both branches initialize the language tables and types
        /// before selecting a language, and the Language singleton is returned.
        /// </summary>
        static public Language SetLanguage(LANGUAGE_TYPE Lng)
        {
            CommUtil.SetModelType(MODEL_TYPE.UC);

            int nLng = 0;

            if (Lng == LANGUAGE_TYPE.UNKNOWN)
            {
                Language.GetInstance().InitLanguage();
                EX_LANGUAGE_TYPE.InitLanguageTypes();
                                          
                // A registry value of 0 or below, for example 0, selects Korean; any positive
                // value is cast directly to LANGUAGE_TYPE.
                nLng = CommUtil.GetRegIntValueEx("COMMON", "Language");
                if (nLng > 0)
                {
                    Language.GetInstance().SetLanguage((LANGUAGE_TYPE)nLng);
                }
                else
                {
                    Language.GetInstance().SetLanguage(LANGUAGE_TYPE.KOREAN);
                }
            }
            else
            {
                // An explicit language skips the registry lookup entirely.
                Language.GetInstance().InitLanguage();
                EX_LANGUAGE_TYPE.InitLanguageTypes();
                Language.GetInstance().SetLanguage(Lng);
            }

            Language il = Language.GetInstance();

            // Every string is re-read after the language is selected, so all of them follow the
            // new choice.
            m_strDaily = il.GetText("IDS_DAILY");
            m_strWeekly = il.GetText("IDS_WEEKLY");
            m_StrMonthly = il.GetText("IDS_MONTHLY");
            m_strAutoUpdate = il.GetText("IDS_AUTO_UPDATE_SETTING");
            m_strUseAutoDate = il.GetText("IDS_AUTO_UPDATE_USING");

            m_strSunday = il.GetText("IDS_SUN");
            m_strMonday = il.GetText("IDS_MON");
            m_strTuesday = il.GetText("IDS_TUE");
            m_strWednesday = il.GetText("IDS_WED");
            m_strThursday = il.GetText("IDS_THU");
            m_strFriday = il.GetText("IDS_FRI");
            m_strSaturday = il.GetText("IDS_SAT");
            
            m_strModel = il.GetText("IDS_MODEL");
            m_strVersion = il.GetText("IDS_CMS_TEXT_VERSION");
            m_strStatus = il.GetText("IDS_CMS_LABEL_STATUS");

            m_strAlreadyInstalledLastestVer = il.GetText("IDS_ALREADY_INSTALLED_LATEST_VER");
            m_strNetworkError = il.GetText("IDS_NETWORK_ERROR");
            m_strErrorGetFile = il.GetText("IDS_ERROR_RECV_FILE");
            m_strUpdaterServerError = il.GetText("IDS_UPDATE_SERVER_ERROR");
                                
            m_strUpdate = il.GetText("IDS_UPDATE");

            m_strInstalledList = il.GetText("IDS_LIST");
            return il;
        }

        /// <summary>
        /// Returns the localized text for the four known error codes and an empty string for
        /// USER_COME_TRUE, so those callers can show nothing.
        /// </summary>
        public static string ConvertResCode(ServiceClass.UPDATER_RES_CODE nResCode)
        {
            if (nResCode == ServiceClass.UPDATER_RES_CODE.ALREADY_INSTALLED_LASTEST_VERSION)
                return m_strAlreadyInstalledLastestVer;
            else if (nResCode == ServiceClass.UPDATER_RES_CODE.NETWORK_ERROR)
                return m_strNetworkError;
            else if (nResCode == ServiceClass.UPDATER_RES_CODE.ERR_RECV_FILE)
                return m_strErrorGetFile;
            else if (nResCode == ServiceClass.UPDATER_RES_CODE.UPDATE_SERVER_ERR)
                return m_strUpdaterServerError;
            else if (nResCode == ServiceClass.UPDATER_RES_CODE.USER_COME_TRUE)
                return "";

            // Any other code falls back to its enum member name, so the result is never null.
            return nResCode.ToString();
        }
    }
}
