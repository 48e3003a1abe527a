// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System;
using System.IO;
using System.Reflection;

namespace Quest.Shared.Resources
{
  /// <summary>
  /// Reads text files embedded in an assembly under one resource path (e.g. "My.Platform.Scripts").
  /// </summary>
  public class ResourceFileExtractor
  {
    private readonly Assembly m_assembly;
    private readonly string m_resourcePath;

    public ResourceFileExtractor(Assembly assembly, string resourcePath)
    {
      m_assembly = assembly;
      m_resourcePath = resourcePath;
    }

    public string ReadFileFromRes(string fileName)
    {
      string name = String.IsNullOrEmpty(m_resourcePath) ? fileName : m_resourcePath + "." + fileName;
      using (Stream stream = m_assembly.GetManifestResourceStream(name))
      {
        if (ReferenceEquals(stream, null))
        {
          throw new FileNotFoundException(String.Format("Resource '{0}' not found in '{1}'", name, m_assembly.GetName().Name), fileName);
        }

        using (var reader = new StreamReader(stream))
        {
          return reader.ReadToEnd();
        }
      }
    }
  }
}
