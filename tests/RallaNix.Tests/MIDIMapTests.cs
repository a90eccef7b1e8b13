using RallaNix;
using Xunit;

public class MIDIMapTests
{
    [Fact]
    public void NoteNamesStartAtOffAndPutMiddleCInOctaveThree()
    {
        Assert.Equal("Off", RallaNixMIDIMap.map[0]);
        Assert.Equal("C#-2", RallaNixMIDIMap.map[1]);
        Assert.Equal("C3", RallaNixMIDIMap.map[60]);
        Assert.Equal("G8", RallaNixMIDIMap.map[127]);
    }
}
