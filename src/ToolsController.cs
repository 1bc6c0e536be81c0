using UnityEngine;

public class ToolsController : MonoBehaviour {
	public tools currentTool = tools.none;
	/// <summary>
	/// Sends the stage flow back to the first stage.
	/// </summary>
	public void ResertProgress(){
		SceneIndexSaver.sceneIndex = 1;
		SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage1_walkIn;
	}
}
