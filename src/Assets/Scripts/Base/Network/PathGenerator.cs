using System.Collections.Generic;
using System.Linq;
using System.Text;

//Сделал до жути громоздко. Можно было просто сделать тупо в лоб складывание и вычитание строчек, но я выбрал логичный, хотя и не элегантный по исполнению, путь. Если потребуются изменения, то так будет удобнее в будущем.
namespace Assets.Scripts.Base.Network
{
    static class PathGenerator
    {
        public const string BaseUri = "http://203.0.113.10:80/";

        public static string Path(string additionalUri)
        {
            return BaseUri + additionalUri;
        }

        public static string Path(string additionalUri, Dictionary<string, string> parameters)
        {
            return Path(BaseUri, additionalUri, parameters);
        }

        /// <summary>
        /// Builds baseUri + additionalUri + query, e.g. "a", {x:1,y:2} gives "...a?x=1&amp;y=2".
        /// </summary>
        public static string Path(string baseUri, string additionalUri, Dictionary<string, string> parameters)
        {
            var sb = new StringBuilder(baseUri);
            sb.Append(additionalUri);
            // Keys and values are appended as given, without URL escaping; ElementAt follows
            // dictionary enumeration order.
            for (int i = 0; i < parameters.Count; ++i)
            {
                if (i == 0)
                {
                    sb.Append('?');
                }
                else
                {
                    sb.Append('&');
                }
                sb.Append(parameters.ElementAt(i).Key);
                sb.Append('=');
                sb.Append(parameters.ElementAt(i).Value);
            }
            return sb.ToString();
        }
    }
}
