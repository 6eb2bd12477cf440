/*
 * Loads a tab-separated text table beside the executable into a singleton and returns strings by
 * ID for the selected language. InitLanguage fills the column names, and
 * EX_LANGUAGE_TYPE.InitLanguageTypes then turns them into enum values. GetText maps the current
 * language to a column through that list, so both must run, in that order, before a lookup can use
 * any column but the first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CommonLib
{
    /// <summary>
    /// 프로그램 옆의 Language.txt: 첫 줄은 열마다의 언어, 그 아래 줄마다 "ID\t언어별 글".
    /// </summary>
    public class Language
    {
        static Language m_instance = new Language();

        Dictionary<string, string[]> m_dicText = new Dictionary<string, string[]>();
        public string[] m_arrColumns = new string[0];
        LANGUAGE_TYPE m_nLanguage = LANGUAGE_TYPE.KOREAN;

        public static Language GetInstance()
        {
            return m_instance;
        }

        public void InitLanguage()
        {
            string[] arrLines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.txt"), Encoding.UTF8);

            m_dicText.Clear();
            // The file needs at least a header line; the header's first cell, above the IDs, is
            // skipped.
            string[] arrHeader = arrLines[0].Split('\t');
            m_arrColumns = new string[arrHeader.Length - 1];
            Array.Copy(arrHeader, 1, m_arrColumns, 0, m_arrColumns.Length);
            for (int i = 1; i < arrLines.Length; i++)
            {
                string[] arrCells = arrLines[i].Split('\t');
                // Lines without a tab carry no text and are skipped.
                if (arrCells.Length < 2)
                    continue;
                string[] arrText = new string[arrCells.Length - 1];
                Array.Copy(arrCells, 1, arrText, 0, arrText.Length);
                // A repeated ID replaces the earlier row.
                m_dicText[arrCells[0]] = arrText;
            }
        }

        public void SetLanguage(LANGUAGE_TYPE nLanguage)
        {
            m_nLanguage = nLanguage;
        }

        public LANGUAGE_TYPE GetLanguage()
        {
            return m_nLanguage;
        }

        /// <summary>
        /// 현재 언어의 글, 표에 없는 언어는 첫 열, 없는 ID는 ID 그대로
        /// </summary>
        public string GetText(string strID)
        {
            string[] arrText;
            if (!m_dicText.TryGetValue(strID, out arrText))
                return strID;

            int nColumn = EX_LANGUAGE_TYPE.m_lstLanguageTypes.IndexOf(m_nLanguage);
            // A row shorter than the language list also falls back to column 0.
            if (nColumn < 0 || nColumn >= arrText.Length)
                nColumn = 0;
            return arrText[nColumn];
        }
    }

    public class EX_LANGUAGE_TYPE
    {
        //읽어 온 표가 가진 언어들, 열 순서대로
        public static List<LANGUAGE_TYPE> m_lstLanguageTypes = new List<LANGUAGE_TYPE>();

        public static void InitLanguageTypes()
        {
            m_lstLanguageTypes.Clear();
            // Every header cell must parse as a LANGUAGE_TYPE name such as KOREAN, or Enum.Parse
            // throws.
            foreach (string strColumn in Language.GetInstance().m_arrColumns)
                m_lstLanguageTypes.Add((LANGUAGE_TYPE)Enum.Parse(typeof(LANGUAGE_TYPE), strColumn));
        }
    }
}
