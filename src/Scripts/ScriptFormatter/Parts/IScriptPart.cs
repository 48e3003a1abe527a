/*
 * The AND and OR constants include their own surrounding spaces. IScriptPart produces its text
 * either as a returned string or by appending to a given StringBuilder, which is marked NotNull.
 */
using System.Text;
using JetBrains.Annotations;

namespace Quest.Schema.Common.Scripts.ScriptFormatter.Parts
{
	public static class AdditionSubPartsTypes
	{
		public const string And = " AND ";
		
		public const string Or = " OR ";		
	}
	
	public interface IScriptPart
	{
        string MainPart { get; set; }

        bool WithBeginWord { get; set; }
		
		string BeginWord { get; }

        string Delemiter { get; }
		
		void ClearSubParts();
		
		string GetScript();
		
		void GetScript([NotNull] StringBuilder sb);
	}
	
	public interface IWhereScriptPart : IScriptPart
	{
		string AdditionSubPartsType { get; set; }
	}
}
