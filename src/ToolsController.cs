using UnityEngine;

public class ToolsController : MonoBehaviour {
	public tools currentTool = tools.none;
	/// <summary>
	/// Called by a tool button: the button's tag picks the tool, and unknown tags change nothing.
	/// </summary>
	public void ChooseTool(GameObject obj){
		switch (obj.tag) {
			case "knife":
				currentTool = tools.knife;
				break;
			case "maul":
				currentTool = tools.mault;
				break;
		}
	}
	/// <summary>
	/// Sends the stage flow back to the first stage.
	/// </summary>
	public void ResertProgress(){
		SceneIndexSaver.sceneIndex = 1;
		SceneIndexSaver.CurrentStage = SceneIndexSaver.Stage.stage1_walkIn;
	}
}
