/*
 * Immutable, serializable span of a file: its name, the position where the script starts, and its
 * length.
 */
using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// Where a script lies: a part of a file
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{FileName}: {Position}, {Length}")]
    public sealed class ScriptLocation
    {
        private readonly string m_fileName;
        private readonly int m_position;
        private readonly int m_length;

        /// <summary>
        /// Values are stored as given, with no range or null check, so callers must pass consistent
        /// numbers themselves.
        /// </summary>
        public ScriptLocation(string fileName, int position, int length)
        {
            m_fileName = fileName;
            m_position = position;
            m_length = length;
        }

        public string FileName { [DebuggerStepThrough] get { return m_fileName; } }

        public int Position { [DebuggerStepThrough] get { return m_position; } }

        public int Length { [DebuggerStepThrough] get { return m_length; } }
    }
}
