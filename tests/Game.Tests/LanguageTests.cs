/*
 * Checks the language loader and manager directly, without launching a build. Indexes 0 and 1 are
 * the two languages; their parsed keys must exclude bracketed and // lines, and every MLTexts
 * property must be non-empty in both.
 */
using UnityMyMultiLanguage;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void LanguageFileLinesBecomeKeysAndTexts()
    {
        var loader = new MLLoader();
        foreach (int i in new[] { 0, 1 })
        {
            Assert.DoesNotContain(loader.GetLanguageData(i).Keys, k => k.Contains('[') || k.StartsWith("//"));
        }
        Assert.Equal("When the deck runs out,\nthe player with the most cards wins!", loader.GetLanguageData(0)["TUTORIAL_GAME_RESULT"]);
    }

    [Fact]
    public void EveryTextIsReadableInBothLanguages()
    {
        MLManager.Init();
        foreach (int i in new[] { 0, 1 })
        {
            MLManager._Instance.LoadLanguage(i);
            MLTexts texts = MLManager._Instance.Texts;
            Assert.All(typeof(MLTexts).GetProperties(), p => Assert.NotEmpty((string)p.GetValue(texts)));
        }
    }
}
