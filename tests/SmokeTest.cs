using UnityEngine;
using Xunit;

public class SmokeTest : GameTest {
	[Fact]
	public void levelRuns () {
		load (3);
		level.startLevel (1);
		Host.run (61f);
		Assert.True (level.gameOver);
	}
}
