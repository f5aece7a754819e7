/*
 * On start, moves this object 2 units along x and back in an endless ping-pong, using iTween.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour
{
	void Start(){
		iTween.MoveBy(gameObject,iTween.Hash("x",2,"easeType","easeInOutExpo","loopType","pingPong","delay",.1));
	}
}
