using System;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition
{
	/// <summary>
	/// Format place with its modifiers
	/// </summary>
	internal sealed class FormatPlace
	{
		/// <summary>
		/// The m name shift
		/// </summary>
		private readonly int m_nameShift;

		/// <summary>
		/// The m modifier
		/// </summary>
		private readonly FormatPlaceModifiers m_modifier;

		/// <summary>
		/// Проверка наличия модификатора в контроллере
		/// </summary>
		/// <param name="modifier">Контроллер</param>
		/// <param name="flag">Модификатор</param>
		/// <returns>True если модификаор есть, false если модификатора нет</returns>
		private static bool HasFlag(FormatPlaceModifiers modifier, FormatPlaceModifiers flag)
		{
			return (modifier & flag) == flag;
		}

		/// <summary>
		/// Initializes a new instance of the FormatPlace class.
		/// </summary>
		/// <param name="nameShift">The name shift.</param>
		/// <param name="modifier">The modifier.</param>
		public FormatPlace(int nameShift, FormatPlaceModifiers modifier)
		{
			//Плюс один для измещения относительно хвоста
			m_nameShift = nameShift + 1;
			m_modifier = modifier;
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="levels">The levels.</param>
		/// <param name="context">The context.</param>
		/// <returns>System.String.</returns>
		/// <exception cref="System.ApplicationException"></exception>
		public string GetValue(SearchLevels<string> levels, ExistsConditionContext context)
		{
			// With nameShift 0 this is Count - 1, the last level; nameShift 2 on five levels gives
			// index 2. A shift past the front gives a negative index and str stays null.
			var levelIndex = levels.Count - m_nameShift;
			string str = null;
			if (levelIndex >= 0)
			{
				 str = levels[levelIndex].Index;
			}
			if (!string.IsNullOrEmpty(str))
			{
				if (HasFlag(m_modifier, FormatPlaceModifiers.Bracked))
				{
					// Name resolution runs before quote doubling, so quotes in the resolved name
					// are doubled too, e.g. a'b becomes a''b.
					str = context.NameResolver.GetName(str);
				}
				if (HasFlag(m_modifier, FormatPlaceModifiers.StringLiteral))
				{
					str = str.Replace("'", "''");
				}
			}
			// Checked after the modifiers, so a resolver that returns an empty name also throws.
			if (string.IsNullOrEmpty(str) && HasFlag(m_modifier, FormatPlaceModifiers.Required))
			{
				throw new ApplicationException(string.Format("Required name missed in {0} on inde {1}", levels, levelIndex));
			}
			// Appended even when str is null or empty, which then yields just ".".
			if (HasFlag(m_modifier, FormatPlaceModifiers.DotAfterName))
			{
				str += ".";
			}
			return str;
		}
	}
}
