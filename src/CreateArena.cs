/*
 * Builds the arena at start: a grid of floor cubes, then a ring of wall cubes on the grid's
 * border. The static size and center fields are also read by the spawners and camera scripts to
 * convert grid cells to world positions.
 */
using UnityEngine;

[System.Serializable]
public class CreateArena : MonoBehaviour {
	/// <summary>
	/// Grid size in cells, shared statically, so every reader assumes this one layout.
	/// </summary>
	public static int floorWidth = 14;
	public static int floorHeight = 9;
	public static Vector3 floorCenterPosition = new Vector3(0f, -1f, 0f);
	
	public GameObject floorBoxPrefab;
	public GameObject wallBoxPrefab;
	public CreateArena() {
	}
	
	public virtual void Start () {
		createFloor();
		createWalls();
	}
	
	public virtual void createFloor () {
		// Makes rotaion = to no rotation
		var rotator = Quaternion.identity;
		var floorBoxSize = getFloorBoxSize();
		var i = 0;
		for( i = 0; i < floorWidth; i++ ){
			var j = 0;
			for( j = 0; j < floorHeight; j++ ){
				// Cells are centered on floorCenterPosition and step by one box size. Column i
				// sits at half the width minus half a box minus i boxes; with 14 columns of size 1
				// this runs from 6.5 down to -6.5. Floor cubes sit 2 above the center y.
				var arenaBoxPosition = floorCenterPosition + new Vector3(((floorWidth*floorBoxSize/2) - (floorBoxSize/2) - i*floorBoxSize), 2, ((floorHeight*floorBoxSize/2) - (floorBoxSize/2) - j*floorBoxSize));
				Instantiate(floorBoxPrefab, arenaBoxPosition, rotator);
			}	
		}
	}
	
	public virtual void createWalls () {
		// Makes rotaion = to no rotation
		var rotator = Quaternion.identity;
		var wallBoxSize = getWallBoxSize();
		var i = 0;
		for( i = 0; i < floorWidth; i++ ){
			var j = 0;
			for( j = 0; j < floorHeight; j++ ){
				// Interior cells are skipped, so only the border gets walls: 2*9 + 2*12 = 42 cubes
				// for a 14 by 9 grid, 5 above the center.
				if( i > 0 && i < (floorWidth-1) && j != 0 && j != (floorHeight-1) ){
					continue;
				}
				var arenaBoxPosition = floorCenterPosition + new Vector3(((floorWidth*wallBoxSize/2) - (wallBoxSize/2) - i*wallBoxSize), 5, ((floorHeight*wallBoxSize/2) - (wallBoxSize/2) - j*wallBoxSize));
				Instantiate(wallBoxPrefab, arenaBoxPosition, rotator);
			}	
		}
	}
	
	public virtual float getFloorBoxSize () {
		// Spacing follows the prefab's x scale.
		return floorBoxPrefab.transform.localScale.x;
	}
	
	public virtual float getWallBoxSize () {
		return wallBoxPrefab.transform.localScale.x;
	}
	
	public virtual void Update () {
	
	}
	
}
