using System;
using System.IO;
using Quest.Schema.Common.Tree.ObjectTree;
using Quest.Shared.Serialization;
using Xunit;

namespace Quest.Schema.Common.Tests
{
  public class OnionTests
  {
    private static T RoundTrip<T>(T value)
    {
      var formatter = Formatters.GetFormatter<T>();
      using (var stream = new MemoryStream())
      {
        formatter.SerializeTo(value, new BinaryWriter(stream));
        stream.Position = 0;
        return formatter.DeserializeFrom(new BinaryReader(stream));
      }
    }

    [Fact]
    public void ModelObjectPointersGoThroughTheirFormatter()
    {
      var pointers = new ModelObjectPointers(1, 2, 3).ChangeAboveDependPointer(long.MaxValue);
      Assert.Same(Formatters.GetFormatter<ModelObjectPointers>(), Formatters.GetFormatter<ModelObjectPointers>());

      var read = RoundTrip(pointers);

      Assert.Equal(pointers, read);
      Assert.Equal(long.MaxValue, read.AboveDependPointer);
      Assert.Equal(3, read.UnderDependPointer);
      Assert.Throws<InvalidOperationException>(() => Formatters.GetFormatter<OnionTests>());
    }
  }
}
