/*
 * Calls TextManager directly with small texts to check paging, a press while a page is typed, and
 * a branch text that stays open.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TextTests : SceneTest
{
	static TextManager Text { get { return Manager.GetComponent<TextManager>(); } }

	static void Show(string text, bool branch)
	{
		Text.TextEnable(GAMESTATE.MENU, new TextAsset("test", text), TEXTMODE.UP, new List<Texture2D> { new Texture2D("picture") }, branch);
	}

	[Fact]
	public void PagesOfSixLinesThenAShortLastPageThenTheNamedState()
	{
		// Each page is six lines: the first is shown as a name and the last four as the body; the
		// short second page has a body that starts with 6 and no picture.
		Show("A\n0\n1\n2\n3\n4\nB\n5\n6", false);
		Assert.Contains("\"1 / 2 / 3 / 4\"", Play("wait 100"));
		Assert.Contains("\"A\"", Host.Screen());
		string screen = Play("a");
		Assert.Contains("\"B\"", screen);
		Assert.DoesNotContain("picture", screen);
		Assert.Contains("\"6 / ", screen);
		Play("a");
		Assert.False(Text.TextOnFlag);
		Assert.Equal(GAMESTATE.MENU, Game.GameState);
	}

	[Fact]
	public void TheFirstPressShowsAPageWholeWhileItIsStillBeingWritten()
	{
		// With a delay of 10 only the first letter shows after one frame; a press then shows the
		// whole page and keeps the text on.
		Text.delay = 10;
		Show("A\n0\nabcdefgh\n2\n3\n4", false);
		Assert.Contains("\"a\"", Play("wait 1"));
		Input.SetKeyUp("a");
		Assert.Contains("\"abcdefgh / 2 / 3 / 4\"", Play("wait 1"));
		Assert.True(Text.TextOnFlag);
	}

	[Fact]
	public void ABranchTextStaysOpenAtItsEnd()
	{
		Show("Q\n0\n1\n2\n3\n4", true);
		Play("a", "a");
		Assert.True(Text.TextOnFlag);
		Assert.Equal(EVENTSTATE.TEXTON, Game.EventState);
	}
}
