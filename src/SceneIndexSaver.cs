/*
 * Static progress kept across scene loads: the 1-based scene index and the current walk stage,
 * which starts at stage 1 walk-in.
 */
using UnityEngine;

public static class SceneIndexSaver{
	public static int sceneIndex = 1;
	public enum Stage{
		Nothing,
		stage1_walkIn ,
		stage1_walkOut ,
		stage2_walkIn ,
		stage2_walkOut,
		stage3_walkIn ,
		stage3_walkOut ,
		stage4_walkIn ,
		stage4_walkOut ,
		stage5_walkIn ,
		stage5_walkOut ,
		stage6_walkIn ,
		stage6_walkOut ,
		stage7_walkIn ,
		stage7_walkOut
	}
	public static Stage CurrentStage = Stage.stage1_walkIn;
}
