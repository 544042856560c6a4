using UnityEngine;

// Pad de control en pantalla: sus botones llaman a Left y Right al pulsar (true) y al soltar (false),
// y a Jump al pulsar. Cada pulsacion de direccion cuenta para el dash como una tecla.
public class PadController : MonoBehaviour
{
	public bool leftPressed;
	public bool rightPressed;
	public bool jumpFramePressed;	// solo dura el frame de la pulsacion

	public void Left(bool pressed)
	{
		leftPressed = pressed;
		if (pressed)
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "DashIzquierda");
		}
	}

	public void Right(bool pressed)
	{
		rightPressed = pressed;
		if (pressed)
		{
			NotificationCenter.DefaultCenter().PostNotification(this, "DashDerecha");
		}
	}

	public void Jump()
	{
		jumpFramePressed = true;
	}

	void LateUpdate()
	{
		jumpFramePressed = false;
	}
}
