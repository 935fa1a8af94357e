/*
 * Hands an HTML document straight to ScriptEngine.GetDocumentTree and returns its tree; TreeType
 * names two tree kinds.
 */
using mshtml;
using ZendaRen.DataModel;



namespace ZendaRen.Web
{
	public class JavaScriptTreeLoader
    {
        public enum TreeType
        {
            Nodes = 0,
            Tags = 1,
        }

        public static TreeNode GetDocumentTree(HTMLDocument htmlDocument)
        {
            return ScriptEngine.GetDocumentTree(htmlDocument);
        }

   }
}
