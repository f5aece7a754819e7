using UnityEngine;

//Rotates the container 0.25f on the X axis to give the 
//cube perspective to the rotation.
public class RotateSample : MonoBehaviour
{
	void Start(){
		// RotateBy counts in full turns, so 0.25 is a quarter turn, swung back and forth.
		iTween.RotateBy(gameObject,iTween.Hash("x",.25,"easeType","easeInOutBack","loopType","pingPong","delay",.4));
	}
}
