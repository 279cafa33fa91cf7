using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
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

    // The settings dialog as the program makes it: its title and first language item from frmSetting.en.resx under
    // the English culture, from the neutral (Chinese) frmSetting.resx under Chinese.
    [Fact]
    public void TheSettingsDialogShowsTheTextsOfTheLanguageChosen()
    {
        CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
        try
        {
            Assert.Equal(new[] { "Settings", "Chinese" }, Texts("en"));
            Assert.Equal(new[] { "设置", "中文" }, Texts("zh-CN"));
        }
        finally
        {
            Thread.CurrentThread.CurrentUICulture = ui;
        }
    }

    static string[] Texts(string culture)
    {
        Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(culture);
        using (frmSetting f = new frmSetting())
        {
            ComboBox languages = (ComboBox)typeof(frmSetting).GetField("cbLanguage", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
            return new[] { f.Text, (string)languages.Items[0] };
        }
    }
}
