using System.Globalization;
using System.Resources;
using MELROTOR;
using Xunit;

// MELROTOR's texts in the language of its settings, under the culture Program.Main sets for it.
public class MelrotorLanguageTests
{
    static string Text(int lang, string name)
    {
        int saved = Document.lang;
        Document.lang = lang;
        CultureInfo ui = CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
        Document.lang = saved;
        return new ResourceManager("MELROTOR.Properties.Resources", typeof(Document).Assembly).GetString(name, ui);
    }

    [Fact]
    public void AStringIsEnglishInEnglishAndChineseInChinese()
    {
        Assert.Equal("Baseline processing", Text(1, "strBaselineSolve"));
        Assert.Equal("基线解算", Text(0, "strBaselineSolve"));
    }
}
