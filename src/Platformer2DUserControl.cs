using UnityEngine;


[RequireComponent(typeof (PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
	private PlatformerCharacter2D character;
	public static bool jump;
	public PadController Pad;						//pad de control para el salto

	private void Awake()
	{
		character = GetComponent<PlatformerCharacter2D>();
	}

	void Update()
	{
		//SALTO
		if (Input.GetButtonDown("Jump") || Pad.jumpFramePressed) {
			// Latched here since a button-down lasts one frame that FixedUpdate can skip;
			// FixedUpdate clears it after Move.
			jump = true;
		}
	}

	void FixedUpdate()
	{
		//CONTROLES
		//valor boleano para agacharse
		bool crouch = Input.GetKey(KeyCode.Alpha0);                
		float h = 0;
		//Izquierda
		if (Input.GetButton("Left")) {	
			h = -1;
		}
		//Derecha
		if (Input.GetButton("Right")) {
			h = 1;
		}

		// Pad input overrides keys, and pad right wins over pad left.
		if (Pad.rightPressed) 
		{
			h = 1;
		}
		else if (Pad.leftPressed)
		{
			h = -1;
		}

		//conexion con el archivo de animaciones
        character.Move(h, crouch, jump);
		jump = false;
	}
}
