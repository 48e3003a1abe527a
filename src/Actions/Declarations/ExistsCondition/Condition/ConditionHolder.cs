/*
 * Builds EXISTS and NOT EXISTS clauses around an inner condition that a concrete holder produces
 * from search levels. The base class wraps GetCondition in EXISTS(...) or NOT EXISTS(...), and
 * CheckSupported reports whether a holder can handle the given levels. The shared NotSupported
 * instance reports no support and throws if it is asked for a condition. CheckOwnerConditionHolder
 * picks one of two fixed conditions, depending on whether an owner level is present.
 */
using System;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition
{
	/// <summary>
	/// Класс для формирования условия exists.
	/// </summary>
	public abstract class ConditionHolder
	{
		/// <summary>
		/// Условие, возвращающее null. Число уровней при этом может быть любым.
		/// </summary>
		public static readonly ConditionHolder NotSupported = new NotSupportedConditionHolder();

		private sealed class NotSupportedConditionHolder: ConditionHolder
		{
			public override String GetCondition(SearchLevels<String> levels, ExistsConditionContext context)
			{
				// CheckSupported returns false for this holder, and asking it for a condition
				// fails with ApplicationException instead of producing text.
				throw new ApplicationException("Try call unknown exists condition");
			}

			public override Boolean CheckSupported(SearchLevels<String> levels)
			{
				return false;
			}
		}

		/// <summary>
		/// Возвращает условие с exists
		/// </summary>
		public String GetExistsCondition(SearchLevels<String> levels, ExistsConditionContext context)
		{
			return String.Format("EXISTS({0})", GetCondition(levels, context));
		}

		/// <summary>
		/// Возвращает условие c NOT exists
		/// </summary>
		public String GetNotExistsCondition(SearchLevels<String> levels, ExistsConditionContext context)
		{
			return String.Format("NOT EXISTS({0})", GetCondition(levels, context));
		}

		public abstract String GetCondition(SearchLevels<String> levels, ExistsConditionContext context);

		/// <summary>
		/// Проверяет, поддерживается ли данное условие c указанным числом уровней
		/// </summary>
		public abstract bool CheckSupported(SearchLevels<String> levels);
	}

	public sealed class CheckOwnerConditionHolder: ConditionHolder
	{
		private readonly StandardConditionHolder m_withOwnerConditionHolder;
		private readonly StandardConditionHolder m_withoutOwnerConditionHolder;

		public CheckOwnerConditionHolder(String withOwnerCondition, String withoutOwnerCondition)
		{
			m_withOwnerConditionHolder = new StandardConditionHolder(withOwnerCondition);
			m_withoutOwnerConditionHolder = new StandardConditionHolder(withoutOwnerCondition);
		}

		public override String GetCondition(SearchLevels<String> levels, ExistsConditionContext context)
		{
			// The owner is the level just above the last one. With fewer than two levels, or when
			// that level has the default index, the without-owner condition is used. Example: with
			// three levels whose second has a non-default index, the with-owner condition is
			// chosen.
			if (levels.Count < 2 || levels[levels.Count - 2].IsDefaultIndex)
			{
				return m_withoutOwnerConditionHolder.GetCondition(levels, context);
			}
			return m_withOwnerConditionHolder.GetCondition(levels, context);
		}

		public override bool CheckSupported(SearchLevels<String> levels)
		{
			// The holder accepts any number of levels, because both branches above always yield a
			// condition.
			return true;
		}
	}
}
