/*
 * A six-faced skybox that turns slowly and can swap its face textures. Start caches the renderers
 * of six child faces. ChangeSkybox resets a random yaw and a small per-frame spin step, then
 * assigns each face texture from a SkyboxData. Update multiplies that step into the rotation every
 * frame. rotation, spinRotation and currentSkybox are static, so every instance shares them.
 */
using UnityEngine;
using System.Collections.Generic;
using com.draritec.lib;

[System.Serializable]
public class SkyboxData {
	public string name;
	public Texture front;
	public Texture back;
	public Texture left;
	public Texture right;
	public Texture up;
	public Texture down;
}

public class SkyBoxes: MonoBehaviour {

	private Renderer front;
	private Renderer back;
	private Renderer left;
	private Renderer right;
	private Renderer up;
	private Renderer down;

    private static Quaternion rotation = Quaternion.identity;
	private static Quaternion spinRotation;
	
    public List<SkyboxData> skyBoxes = new List<SkyboxData>();
	static int currentSkybox;

	void Start() {
		front = this.gameObject.FindChild("Front").GetComponent<Renderer>();
		back = this.gameObject.FindChild("Back").GetComponent<Renderer>();
		left = this.gameObject.FindChild("Left").GetComponent<Renderer>();
		right = this.gameObject.FindChild("Right").GetComponent<Renderer>();
		up = this.gameObject.FindChild("Up").GetComponent<Renderer>();
		down = this.gameObject.FindChild("Down").GetComponent<Renderer>();
	}

    void Update() {
        // Applied once per frame without deltaTime, so the turn rate follows the frame rate.
        rotation *= spinRotation;
        this.transform.rotation = rotation;
    }

	public void ChangeSkybox() {
		// The index comes from Maths.RandomInt(0, 4), so skyBoxes must hold every index that call
		// can return.
		ChangeSkybox( skyBoxes[Maths.RandomInt( 0, 4 )] );
	}

	public void ChangeSkybox(int idx) {
		ChangeSkybox( skyBoxes[idx] );
	}

    public void ChangeSkybox(SkyboxData data) {
        rotation = Quaternion.Euler( 0, Maths.RandomFloat( 0, 360 ), 0 );
        // Euler angles per frame: a yaw of -0.01 to -0.02 degrees, tilted by pitch and roll of up
        // to about a fifth of that.
        spinRotation = Quaternion.Euler( new Vector3( Maths.RandomFloat( -0.2f, 0.2f ), 1, Maths.RandomFloat( -0.2f, 0.2f ) ).normalized * -Maths.RandomFloat( 0.01f, 0.02f ) );
		// Covers a call made before Start has run, by looking up the face renderers on demand.
		if (front == null) {
			Start();
		}
		front.material.mainTexture = data.front;
		back.material.mainTexture = data.back;
		left.material.mainTexture = data.left;
		right.material.mainTexture = data.right;
		up.material.mainTexture = data.up;
		down.material.mainTexture = data.down;
	}
}
