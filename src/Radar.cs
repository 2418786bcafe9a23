using UnityEngine;

/// <summary>
/// Draws the enemies around the player on a small square radar in the top right corner.
/// </summary>
public class Radar : MonoBehaviour {
	
	public Texture2D radarTexture, blipTexture;
	public float range = 1000f;
	
	public float RadarWidth { get; private set; }
	public float RadarHeight { get; private set; }
	
	float blipSize;
	float margin;
	
	// Awake, not Start: the player disables the radar at once, so Start would wait for the level.
	void Awake() {
		RadarHeight = Screen.height / 5f;
		RadarWidth = RadarHeight;
		blipSize = RadarWidth / 20f;
		margin = RadarWidth / 10f;
		GetComponent<ColliderController>().SetCollider();
	}
	
	void OnGUI() {
		Rect radarRect = new Rect(Screen.width - RadarWidth - margin, margin, RadarWidth, RadarHeight);
		GUI.DrawTexture(radarRect, radarTexture);
		
		if (EnemyManager.Instance == null || EnemyManager.Instance.enemies == null)
			return;
		
		float centerX = radarRect.x + RadarWidth / 2f;
		float centerY = radarRect.y + RadarHeight / 2f;
		foreach (GameObject enemy in EnemyManager.Instance.enemies) {
			if (!enemy)
				continue;
			Vector3 offset = enemy.transform.position - transform.position;
			offset.y = 0f;
			float distance = offset.magnitude;
			if (distance > range)
				continue;
			
			// Bearing from the player's nose, so straight ahead is up on the radar.
			float bearing = (Mathf.Atan2(offset.x, offset.z) * Mathf.Rad2Deg - transform.eulerAngles.y) * Mathf.Deg2Rad;
			float radius = distance / range * RadarWidth / 2f;
			float x = centerX + Mathf.Sin(bearing) * radius;
			float y = centerY - Mathf.Cos(bearing) * radius;
			GUI.DrawTexture(new Rect(x - blipSize / 2f, y - blipSize / 2f, blipSize, blipSize), blipTexture);
		}
	}
}
