/*
 * Turns a condition template into a format string and fills it with values when the condition is
 * asked for. At construction a regex finds each placeholder such as {3} or {3:bs}. A nested
 * evaluator gives each distinct placeholder text its own slot number and records a FormatPlace
 * holding the index and modifiers. GetCondition asks every recorded place for its value in list
 * order and passes these values to string.Format.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition
{
  public class StandardConditionHolder : ConditionHolder
  {
    #region Constructors

    public StandardConditionHolder(string condition)
    {
      var evaluator = new ConditionEvaluator();
      // Example: "{2:s} = {0} or {2:s}" becomes "{0} = {1} or {0}", and the places list holds (2,
      // StringLiteral) and (0, None).
      m_formatString = ms_placesRegEx.Replace(condition, evaluator.Replace);
      m_places = evaluator.Places;
    }

    #endregion

    #region Overrides of ConditionHolder

    public sealed override string GetCondition(SearchLevels<string> levels, ExistsConditionContext context)
    {
      // Position i in this array matches slot {i} in m_formatString, because both come from the
      // same place list.
      object[] formatValues = new object[m_places.Count];
      for (int i = 0; i < formatValues.Length; i++)
      {
        FormatPlace place = m_places[i];
        formatValues[i] = place.GetValue(levels, context);
      }
      return string.Format(m_formatString, formatValues);
    }

    /// <summary>
    /// The template form supports every set of search levels.
    /// </summary>
    public override bool CheckSupported(SearchLevels<string> levels)
    {
      return true;
    }

    #endregion

    #region Data

    private readonly string m_formatString;
    private readonly List<FormatPlace> m_places;
    /// <summary>
    /// A placeholder is a digit index with an optional run of modifier letters from b, d, r and s.
    /// </summary>
    private static readonly Regex ms_placesRegEx = new Regex(@"{(?<index>\d+)(:(?<format>[bdrs]+))?}", 
      RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
    #endregion

    #region Nested Types

    private sealed class ConditionEvaluator
    {
      #region Constructors

      public ConditionEvaluator()
      {
        m_places = new List<FormatPlace>();
        m_dict = new Dictionary<string, int>();
      }

      #endregion

      public List<FormatPlace> Places { [System.Diagnostics.DebuggerStepThrough] get { return m_places; } }
      /// <summary>
      /// The regex calls this for each placeholder in order, and the returned "{slot}" replaces it.
      /// </summary>
      public string Replace(Match match)
      {
        string matchValue = match.Value;
        int i;
        // The key is the exact matched text, so "{2}" and "{2:s}" get separate slots while a
        // repeated "{2:s}" reuses its slot.
        if (!m_dict.TryGetValue(matchValue, out i))
        {
          // New slots are numbered in order of first appearance, 0, 1, 2 and so on.
          i = m_places.Count;
          int index = int.Parse(match.Groups["index"].Value);
          var modifiers = FormatPlaceModifiers.None;
          if (match.Groups["format"].Success)
          {
            string formatModifiers = match.Groups["format"].Value;
            for (int j = 0; j < formatModifiers.Length; j++)
            {
              char modifier = formatModifiers[j];
              switch (modifier)
              {
                case 'b':
                  modifiers |= FormatPlaceModifiers.Bracked;
                  break;
                case 'd':
                  modifiers |= FormatPlaceModifiers.DotAfterName;
                  break;
                case 'r':
                  modifiers |= FormatPlaceModifiers.Required;
                  break;
                case 's':
                  modifiers |= FormatPlaceModifiers.StringLiteral;
                  break;
                default:
                  throw new System.ApplicationException("Wrong logical branch.");
              }
            }
          }
          var place = new FormatPlace(index, modifiers);
          m_dict.Add(matchValue, i);
          m_places.Add(place);
        }
        // The doubled braces escape, so for slot 1 this returns "{1}".
        return string.Format("{{{0}}}", i);
      }
      #region Data

      private readonly List<FormatPlace> m_places;
      private readonly Dictionary<string, int> m_dict;

      #endregion
    }

    #endregion
  }
}
