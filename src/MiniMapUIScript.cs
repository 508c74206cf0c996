/*
 * Moves and rotates a UI player icon over a minimap rect by scaling the player's world x/z into
 * the rect's pixel size. Start caches the map size from the rect. Update derives the rect's
 * bottom-left corner from its live position each frame and adds the scaled offset. DOWN mirrors
 * both axes and turns the icon a further 180 degrees.
 */
using UnityEngine;

[System.Serializable]
public class MiniMapUIScript : MonoBehaviour {
	public RectTransform miniMap;
	Transform player;
	Transform enemy;
	public RectTransform playerIcon;
	int mapOffSetX;
	int mapOffSetY;
	int mapWidth;
	int mapHeight;
	public int sceneWidth;
	public int sceneHeight;
	public Map_Directions Map_Direction;
	/// <summary>
	/// Start replaces mapWidth and mapHeight with the rect's actual size.
	/// </summary>
	public MiniMapUIScript() {
		this.mapOffSetX = 762;
		this.mapOffSetY = 510;
		this.mapWidth = 200;
		this.mapHeight = 200;
		this.sceneWidth = 2000;
		this.sceneHeight = 2000;
		this.Map_Direction = Map_Directions.UP;
	}
	
	public virtual void Start() {
		player = GameObject.FindWithTag("Player").transform;
		mapWidth = (int)miniMap.rect.width;
		mapHeight = (int)miniMap.rect.height;
		mapOffSetX = (int)(miniMap.transform.position.x - mapWidth * 0.5f);
		mapOffSetY = (int)(miniMap.transform.position.y - mapHeight * 0.5f);
	}
	
	public virtual void Update() {
		var playerPosX = default(float);
		var playerPosY = default(float);
		var transPosX = default(float);
		var transPosY = default(float);
		var playerAngle = default(float);
		if (Map_Direction == Map_Directions.UP) {
			// World x/z are taken as measured from the map's bottom-left corner. For example,
			// x=500 with mapWidth 200 and sceneWidth 2000 gives 50 pixels from the left edge.
			playerPosX = GetMapPos(player.transform.position.x, mapWidth, sceneWidth);
			playerPosY = GetMapPos(player.transform.position.z, mapHeight, sceneHeight);
			transPosX = miniMap.transform.position.x - (miniMap.rect.width * 0.5f) + playerPosX;
			transPosY = miniMap.transform.position.y - (miniMap.rect.height * 0.5f) + playerPosY;
			playerIcon.position = new Vector3(transPosX, transPosY, 0);
			// The angle is negated because positive world yaw turns clockwise seen from above,
			// while positive UI z rotation is counterclockwise.
			playerAngle = -player.eulerAngles.y;
			var temp = playerIcon.transform.eulerAngles;
			temp.z = playerAngle;
			playerIcon.transform.eulerAngles = temp;
		}
		else if (Map_Direction == Map_Directions.DOWN) {
			// Mirroring: x=500 becomes 1500, which maps to 150 pixels, on the opposite side of the
			// map.
			playerPosX = GetMapPos(sceneWidth - player.transform.position.x, mapWidth, sceneWidth);
			playerPosY = GetMapPos(sceneHeight - player.transform.position.z, mapHeight, sceneHeight);
			transPosX = miniMap.transform.position.x - (miniMap.rect.width * 0.5f) + playerPosX;
			transPosY = miniMap.transform.position.y - (miniMap.rect.height * 0.5f) + playerPosY;
			playerIcon.position = new Vector3(transPosX, transPosY, 0);
			playerAngle = -player.eulerAngles.y + 180;
			var temp = playerIcon.transform.eulerAngles;
			temp.z = playerAngle;
			playerIcon.transform.eulerAngles = temp;
		}
	}
	
	/// <summary>
	/// This is float division, so a sceneSize of 0 yields infinity or NaN rather than throwing.
	/// </summary>
	public virtual float GetMapPos(float pos, int mapSize, int sceneSize) {
		return pos * mapSize / sceneSize;
	}
}
