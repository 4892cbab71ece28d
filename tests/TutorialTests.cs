/*
 * Checks that TextController runs its BasicMoveToward list in turn, enabling the next mover once
 * the previous one reports DoneMoving and showing ReturnToMain at that point.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : SceneTest {
	[Fact]
	public void MoversRunInTurnAndTheReturnButtonShowsAfterTheFirst() {
		BasicMoveToward first = Add<BasicMoveToward>("First"), second = Add<BasicMoveToward>("Second");
		(first.target, second.target) = (Point("FirstEnd", 10), Point("SecondEnd", 0, 10));
		// Both movers start disabled, so the first one moving within two steps shows that the
		// controller enabled it.
		first.enabled = second.enabled = false;
		TextController text = Add<TextController>("Text");
		(text.MoveObjects, text.ReturnToMain) = (new[] { first, second }, Hidden("Return"));
		EngineHost.Step(2);
		Assert.InRange(first.transform.position.x, 1, 9);
		Assert.False(second.enabled || text.ReturnToMain.activeSelf);
		EngineHost.Step(5);
		Assert.True(first.DoneMoving && second.enabled && text.ReturnToMain.activeSelf);
		Assert.True(second.transform.position.y < 10);
		EngineHost.Step(6);
		// Exact equality shows the mover ends on its target.
		Assert.Equal(new Vector3(0, 10, 0), second.transform.position);
	}

	[Fact]
	public void AnEmptyListDoesNothing() {
		TextController text = Add<TextController>("Text");
		(text.MoveObjects, text.ReturnToMain) = (new BasicMoveToward[0], Hidden("Return"));
		EngineHost.Step(3);
		Assert.False(text.ReturnToMain.activeSelf);
	}
}
