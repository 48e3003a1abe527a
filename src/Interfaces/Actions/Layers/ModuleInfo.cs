/*
 * Every ModuleInfo that is built registers itself by name in a process-wide dictionary, so each
 * name can be declared once. Serialization writes only the name. Deserialization looks the name up
 * in that dictionary and returns the instance already registered, so a module must be constructed
 * before data naming it is read. Options storages for a platform are built from the option groups
 * given to the constructor.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Shared;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Actions.Layers
{
    /// <summary>
    /// Describes a module: its unique name and the option groups of its options
    /// </summary>
    [DebuggerDisplay("{Name}")]
    [SerializableFormatter(typeof(Formatter))]
    public class ModuleInfo
    {
        private static readonly ConcurrentDictionary<string, ModuleInfo> s_infos = new ConcurrentDictionary<string, ModuleInfo>();

        private readonly string m_name;
        private readonly OptionGroupInfo[] m_optionGroups;

        public ModuleInfo(string name, params OptionGroupInfo[] optionGroups)
        {
            m_name = name;
            m_optionGroups = optionGroups;
            // A second module with the same name makes TryAdd fail and the constructor throw; a
            // null name makes the dictionary throw ArgumentNullException.
            if (!s_infos.TryAdd(name, this))
                throw new ArgumentException(string.Format("Module '{0}' is already declared", name), "name");
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }

        public bool HasOptions
        {
            get { return m_optionGroups.Length != 0; }
        }

        public OptionsStorage GenerateOptions(ProviderPlatforms platform)
        {
            return new OptionsStorage(platform, m_optionGroups);
        }

        public bool IsOptionsDefault(OptionsStorage options)
        {
            // Answers from the options alone; this module's option groups play no part.
            return options.IsDefault;
        }

        public override string ToString()
        {
            return m_name;
        }

        #region Serialization

        sealed class Formatter : Formatter<ModuleInfo>
        {
            public override void SerializeTo(ModuleInfo value, BinaryWriter writer)
            {
                writer.Write(value.m_name);
            }

            public override ModuleInfo DeserializeFrom(BinaryReader reader)
            {
                var name = reader.ReadString();
                ModuleInfo info;
                // Fails when no module of that name was constructed in this process.
                if (!s_infos.TryGetValue(name, out info))
                    throw new InvalidDataException(string.Format("Module '{0}' isn't declared", name));
                return info;
            }
        }

        #endregion
    }
}
