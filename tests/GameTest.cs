using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty world, with the example's builders for scenes 0 to 3.
/// </summary>
public abstract class GameTest {

	protected GameTest () {
		Host.reset ();
		Host.scenes[0] = Scenes.startUp;
		Host.scenes[1] = Scenes.mainMenu;
		Host.scenes[2] = Scenes.selectionScreen;
		Host.scenes[3] = Scenes.mainLevel;
	}

	/// <summary>Starts the game as the engine does, then loads the scene and runs its first frame.</summary>
	protected static void load (int scene) {
		Application.LoadLevel (0);
		while (Application.loadedLevel != 1) {
			Host.step ();
		}
		if (scene != 1) {
			Application.LoadLevel (scene);
		}
		Host.step ();
	}

	/// <summary>Presses the level's button on scene 3's level select; it starts in the reloaded scene.</summary>
	protected static void chooseLevel (int number) {
		load (3);
		level.startLevel (number);
		Host.step ();
	}

	protected static T find<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static GameMaster master { get { return find<GameMaster> ("GameMaster"); } }
	protected static MainLevelCtl level { get { return find<MainLevelCtl> ("ControlsCanvas"); } }
}
