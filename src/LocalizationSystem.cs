using System;
using System.Collections.Generic;
using UnityEngine;

//класс для работы со временем 

public static class SystemTime
{
    //время при старте программы
	static private double _timeAtLaunch = SystemTime.time;
    // смотрим время
	static public double time 
    {
		//геттер
		get 
        {
            //получаем кол-во тиков
            long ticks = System.DateTime.Now.Ticks;

            //делим кол-во тиков на количество тиков в секунде (получаем кол-во секунд)
            // 10 миллионов тиков в секунде
            // A tick is 100 ns, so 10,000,000 ticks give 1.0 second. The result counts seconds of
            // local time since the start of year 1.
            return ticks * 0.0000001; // 0.0000001 секунды в тике, возвращаем кол-во прошедших секунд
		}
	}
    // время с начала запуска программы
	static public double timeSinceLaunch 
    {
		//геттер
		get 
        {
			// _timeAtLaunch is read when SystemTime is first used, so this counts from that
			// moment.
			return SystemTime.time - SystemTime._timeAtLaunch;  // текущему времени отнимаем время запуска программы
		}
	}
}


// Стрнги для каждого языка

[Serializable]
public class LocStrings
{
    // дефолтный конструктор
    public LocStrings()
	{
	}
    //показывает язык
    public SystemLanguage m_Language;
    //показывает название языка
    public string m_LanguageName;

    //массив строк
    public List<string> m_Strings = new List<string>();
}

/// <summary>
/// m_Keys and each m_Strings list are parallel lists: index i of a language's strings is the text
/// for m_Keys[i].
/// </summary>
[Serializable]
public class GameLoc : ScriptableObject
{
    // перечень кодовых имен для строк
    public List<string> m_Keys = new List<string>();

    //строки для каждого языка
    public List<LocStrings> m_LocStrings = new List<LocStrings>();

    /// <summary>
    /// Returns the first entry with that language, or null if there is none.
    /// </summary>
    public LocStrings GetStrings(SystemLanguage sl)
    {
        //проходим по массиву строк
        for (int i = 0; i < m_LocStrings.Count; ++i)
        {
            //если язык строки совпадает с языков, который мы просим, возвращаем строку для этого языка
            if(m_LocStrings[i].m_Language == sl)
            {
                return m_LocStrings[i];
            }
        }

        return null;
    }
}

/// <summary>
/// Awake sets s_Instance, and all static members go through it. They can't be used before Awake,
/// and the last instance to wake wins.
/// </summary>
public class GameLocalization : MonoBehaviour {

    //структура данных для языка локализации
    public struct LangLoc
    {
        public string m_LanguageName;
        public SystemLanguage m_Language;
    }

    // singletone
	static private GameLocalization s_Instance = null;

    // имя текущего языка
    string m_CurentLanguageName = "Unknown";
    
    // код текущего языка
    SystemLanguage m_CurentLanguage = SystemLanguage.Unknown;

    // словарь для ключей локализации
    Dictionary<string,string> m_Dict = new Dictionary<string, string>();

    // язык по умолчанию
    public SystemLanguage m_DefaultLanguage = SystemLanguage.Unknown;

    // автоматический выбор языка ()
    public bool m_AutoSelectLanguage = true;

    // al available languages
    SystemLanguage[] m_AvailableLanguages;
    string[] m_AvailableLanguageNames;

    // reference on a loc table
	public GameLoc m_GameLoc = null;

    //возвращаем массив возможных языков
    static public SystemLanguage[] availableLanguages
    {
        get
        {
            return s_Instance.m_AvailableLanguages;
        }
    }

    // то же, возвращает
    static public string[] availableLanguageNames
    {
        get
        {
            return s_Instance.m_AvailableLanguageNames;
        }
    }

    //  возвращает текущее имя языка
    static public string languageName
    {
        get
        {
            return s_Instance.m_CurentLanguageName;
        }
    }

    // возвращает или задает текущий язык
    static public SystemLanguage language
    {
        set
        {
            s_Instance._SwitchLanguage(value);
        }
        get
        {
            return s_Instance.m_CurentLanguage;
        }
    }

    //смена языка (аргумент - код вызыка)
    private void _SwitchLanguage(SystemLanguage lang)
    {
        //получаем строки для выбранного языка
        LocStrings s = m_GameLoc.GetStrings(lang);

        //если не удалось получить строки для выбранного языка
        if (s == null)
        {
            //получаем строки для языка по умолчанию
            s = m_GameLoc.GetStrings(m_DefaultLanguage);
            //если не удалось получить строки для языка по умолчанию
            if (s == null)
            {
                // If neither the requested nor the default language exists, the current language
                // and the dictionary stay as they were.
                Debug.Log("Languages not found"); // ошибка, выводим в консоль
                return;
            }
            // Reports the default language, not the requested one.
            m_CurentLanguage = m_DefaultLanguage;   //устанавливаем текущий язык, как язык по умолчанию
            m_CurentLanguageName = s.m_LanguageName;
        }
        else    //если удалось получить строки для выбранного языка
        {
            m_CurentLanguage = lang;
            m_CurentLanguageName = s.m_LanguageName;
        }

        //заполняем словарь для локализации (ключ -> текст)
        m_Dict.Clear(); 
        for(int i = 0; i<m_GameLoc.m_Keys.Count; ++i)
        {
            // Strings are matched to keys by position, so every language's m_Strings must hold at
            // least as many entries as m_Keys, in the same order. A repeated key makes Add throw
            // and leaves the dictionary partly filled.
            m_Dict.Add(m_GameLoc.m_Keys[i], s.m_Strings[i]);
        }      
    }

  
    // определяем язык при старте программы
	void Awake ()
	{
        //singletone
		s_Instance = this;
		
		//если флаг автоматического выбора языка true
		if (m_AutoSelectLanguage)
		{
            //устанавливаем язык, исходя из наборы ОС
            language = Application.systemLanguage;
		}
		else
		{
            //устанавливаем язык по умолчанию
            language = m_DefaultLanguage;
		}		
	}
	
    // получаем информацию о имеющихся в системе языках
    static public LangLoc[] GetAvailableLanguages()
    {
        return s_Instance._GetAvailableLanguages();
    }

    private LangLoc[] _GetAvailableLanguages()
    {
        //получаем информацию о всех языках,
        if (m_GameLoc == null)
        {
            return null;
        }
        // The order follows m_LocStrings.
        LangLoc[] avlangs = new LangLoc[m_GameLoc.m_LocStrings.Count];
        for (int i = 0; i < avlangs.Length; ++i)
        {
            avlangs[i].m_Language = m_GameLoc.m_LocStrings[i].m_Language;
            avlangs[i].m_LanguageName = m_GameLoc.m_LocStrings[i].m_LanguageName;
        }
        return avlangs;
    }

	
	// получение строки из массива строк по кодовому имени, с учетом превращения аргументов в строки
    static public string GetString(string key, params object[] args)
	{
		return s_Instance._GetString(key, args);
	}
	
	private string _GetString(string key, params object[] args)
	{
        //если словарь с кодовыми именами не повреден и в нем есть запрошенный ключ
        if ((m_Dict != null) && (m_Dict.ContainsKey(key)))
		{
            //если в методе были аргументы для сборки строки, 
            if (args.Length > 0)
            {
                //собираем строку
                return string.Format(m_Dict[key], args);
            }

            //иначе, возвращаем строчку по этому ключу
            return m_Dict[key];
		}

        // иначе, возвращаем кодовое имя
        return key;
	}
}
