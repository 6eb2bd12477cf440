/*
 * Shared helpers that build registry paths under HKEY_CURRENT_USER from a process-wide model type,
 * and read integer values there with 0 as the fallback. They also report the assembly version and
 * pick a font by the current language. SetModelType changes the path used by every later registry
 * call.
 */
using System;
using System.Reflection;
using Microsoft.Win32;

namespace CommonLib
{
    public enum MODEL_TYPE
    {
        UC
    }

    public enum LANGUAGE_TYPE
    {
        UNKNOWN = 0,
        KOREAN,
        ENGLISH
    }

    public class CommUtil
    {
        //설정이 저장되는 레지스트리 키: HKEY_CURRENT_USER\Software\<모델 타입>
        static MODEL_TYPE m_nModelType = MODEL_TYPE.UC;

        public static void SetModelType(MODEL_TYPE nModelType)
        {
            m_nModelType = nModelType;
        }

        /// <summary>
        /// HKEY_CURRENT_USER 아래 section의 키 경로
        /// </summary>
        public static string GetRegKeyPath(string strSection)
        {
            // With the default model UC and section Updater, this gives Software\UC\Updater.
            return "Software\\" + m_nModelType.ToString() + "\\" + strSection;
        }

        /// <summary>
        /// section 키의 정수값, 없거나 정수가 아니면 0
        /// </summary>
        public static int GetRegIntValueEx(string strSection, string strName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(GetRegKeyPath(strSection)))
            {
                return key == null ? 0 : GetRegIntValue(key, strName);
            }
        }

        /// <summary>
        /// 열려 있는 키의 정수값, 없거나 정수가 아니면 0
        /// </summary>
        public static int GetRegIntValue(RegistryKey key, string strName)
        {
            int nValue;
            // A missing value converts to an empty string, so TryParse leaves 0; a non-integer
            // such as "abc" also gives 0.
            Int32.TryParse(Convert.ToString(key.GetValue(strName)), out nValue);
            return nValue;
        }

        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public static string GetDefaultFont()
        {
            // Only English gets Tahoma; Korean and UNKNOWN both fall back to Malgun Gothic.
            if (Language.GetInstance().GetLanguage() == LANGUAGE_TYPE.ENGLISH)
                return "Tahoma";
            return "Malgun Gothic";
        }
    }
}
