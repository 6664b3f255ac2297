/*
 * Saves a public-field object with XmlHelper.SaveXml to a temporary file, then loads it back with
 * LoadXml and checks each field.
 */
using System.IO;
using Xunit;

public class XmlHelperTests
{
    public class Settings
    {
        public bool PlayMusic;
        public string Name;
        public int[] Grades;
    }

    [Fact]
    public void SavesAnObjectToAFileAndLoadsItBack()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        Assert.True(XmlHelper.SaveXml(file, new Settings { PlayMusic = true, Name = "Sara", Grades = new[] { 1, 3 } }));
        Settings back = XmlHelper.LoadXml<Settings>(file);
        File.Delete(file);
        Assert.True(back.PlayMusic);
        Assert.Equal("Sara", back.Name);
        Assert.Equal(new[] { 1, 3 }, back.Grades);
        // Once the file is deleted, loading is expected to return null rather than throw.
        Assert.Null(XmlHelper.LoadXml<Settings>(file));
    }
}
