/*
 * Shows a countdown at fixed delays after Start, each step hiding the previous object, then
 * releases the car and shows the timer.
 */
using UnityEngine;

public class goScriptjs : MonoBehaviour
{
	public GameObject three;
	public GameObject two;
	public GameObject one;
	public GameObject go;
	public GameObject timer;

	void Start()
	{
		// Invoke finds these methods by name, so renaming one silently stops its step.
		Invoke("Three", 1.5f);
		Invoke("Two", 2.5f);
		Invoke("One", 3.5f);
		Invoke("Go", 4.5f);
		Invoke("clearAll", 6.0f);
	}

	void Three() {
		three.SetActive(true);
	}

	void Two() {
		three.SetActive(false);
		two.SetActive(true);
	}

	void One() {
		two.SetActive(false);
		one.SetActive(true);
	}

	void Go()
	{
		one.SetActive(false);
		go.SetActive(true);
		PlayerCar_Script.isGo = true;
		timer.SetActive(true);
	}

	void clearAll()
	{
		// The timer stays active.
		go.SetActive(false);
	}
}
