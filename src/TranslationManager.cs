/*
 * Looks up localized strings in an XML TextAsset for the system language, or for a debug language
 * in the editor. Initialize parses the file and sets the static state, and until it runs
 * GetTranslation returns error strings. Instance is set in the constructor, so it points to the
 * most recently constructed component.
 */
using System.Linq;
using System.Xml;
using UnityEngine;

public class TranslationManager : MonoBehaviour
{
    public bool DebugTranslation;
    public bool ShowErrors;
	
    public SystemLanguage DebugLanguage = SystemLanguage.English;

	public static TranslationManager Instance { get; private set; }

    static SystemLanguage _language;
    static bool _initialized;
    static XmlDocument _translationXml;
    public TextAsset XmlFile;

    public static bool Initialized
    {
        get
        {
            return _initialized;
        }
    }

	public SystemLanguage language
	{
		get
		{
			return _language;
		}
	}

    /// <summary>
    /// Set in the constructor rather than in Awake, so Instance exists before any Awake method
    /// runs.
    /// </summary>
    public TranslationManager()
    {
        Instance = this;
    }
	
    public string GetTranslation(string parameter)
    {
        if (!_initialized)
        {
            if(ShowErrors)
                Debug.LogError("Transator is not initialized");
            return "Err:NotInitialized";
        }
        // A parameter node is any top-level element with an attribute whose value equals
        // parameter. The first match is used.
        var allTranslations = _translationXml.DocumentElement.ChildNodes;
        var translationsMatchingParameter = allTranslations.OfType<XmlElement>().SelectMany(node => node.Attributes.Cast<XmlAttribute>(), (node, attr) => new { node, attr })
                                                                                .Where(a => a.attr.Value == parameter)
                                                                                .Select(a => a.node).ToArray();
        if(translationsMatchingParameter.Length == 0)
        {
            if (ShowErrors)
                Debug.LogError("Parameter " + parameter + " not found");
            return "Err:NoTranslationFound";
        }
        // Inside that node, a child element matches if any of its attributes equals the language
        // enum name, for example "Russian". If none matches, the child marked "English" is used
        // instead.
        var translationsMatchingLanguage = translationsMatchingParameter[0].ChildNodes.OfType<XmlElement>().SelectMany(node => node.Attributes.Cast<XmlAttribute>(), (node, attr) => new { node, attr })
                                                                                .Where(a => a.attr.Value == _language.ToString())
                                                                                .Select(a => a.node).ToArray();
        if (translationsMatchingLanguage.Length == 0)
        {
            if (ShowErrors)
                Debug.LogError("Translation for " + parameter + " not found. Using english");
            translationsMatchingLanguage = translationsMatchingParameter[0].ChildNodes.OfType<XmlElement>().SelectMany(node => node.Attributes.Cast<XmlAttribute>(), (node, attr) => new { node, attr })
                                                                                .Where(a => a.attr.Value == "English")
                                                                                .Select(a => a.node).ToArray();
        }
        // The result is the matched element's InnerText. A missing parameter, or a node with
        // neither language, returns Err:NoTranslationFound.
        if(translationsMatchingLanguage.Length != 0)
            return translationsMatchingLanguage[0].InnerText;
        if (ShowErrors)
            Debug.LogError("No translation found for " + parameter);
        return "Err:NoTranslationFound"; 
    }
    
    /// <summary>
    /// Загружает xml-файл со всеми переводами
    /// </summary>
    public void Initialize()
    {
        // DebugLanguage is used only when DebugTranslation is set and the game is running in the
        // editor.
        _language = DebugTranslation && Application.isEditor ? DebugLanguage : Application.systemLanguage;
        _translationXml = new XmlDocument();
        // With no resolver, external resources referenced by the XML are not fetched.
        _translationXml.XmlResolver = null;
        _translationXml.LoadXml(XmlFile.text);
        _initialized = true;
        Debug.Log("Translation initialized. Debug: " + DebugTranslation + ". Language: " + _language);
    }
}
