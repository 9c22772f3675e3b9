/*
 * Builds one help block per payline of the slot machine under a UIGrid, taking each line's reel
 * order from the engine's machine and its color from the lines manager, then lays the grid out
 * once. startLine and maxLines pick a window of lines, so several factories can split the lines
 * into pages.
 */
using UnityEngine;

// Spawns several advanced info blocks, detailing the game machine (win goes here etc)
[RequireComponent(typeof(UIGrid))]
public class LineHelpFactory : MonoBehaviour
{
	public LineHelpBlock lineBlockPrefab;
	
	[Tooltip("Start at this line")]
	public int startLine = 0;
	
	[Tooltip("Maximum number of lines to show on this factory (use this to split into pages)")]
	public int maxLines = 120;
	
	void Start()
	{
		UIGrid gridReference = gameObject.GetComponent<UIGrid>();
		
		// no lines
		if( startLine >= MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfLines )
		{
			return;
		}
		
		for( int i = startLine; i < MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfLines; i++ )
		{
			if( i >= (startLine + maxLines) )
			{
				break;
			}
			
			
			int[] reelOrder = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.lineStrings[i];
			
			GameObject block = NGUITools.AddChild(gameObject, lineBlockPrefab.gameObject);
			LineHelpBlock blockRef = block.GetComponent<LineHelpBlock>();
			
			// Colors are looked up with i + 1, so the lines manager counts from 1 while
			// lineStrings counts from 0.
			blockRef.Init(reelOrder, MonoSingleton<LinesManager>.Instance.GetLineColor(i+1));
			
			
		}
		
		gridReference.Reposition();
	}
	
}
