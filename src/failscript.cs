using UnityEngine;

public class failscript : MonoBehaviour {
	Vector3 startpos;
	public Transform customer;
	
	// Use this for initialization
	void Start () {
	// customer must be assigned before Start, because it is read here without a null check.
	startpos = customer.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(customer != null){
			if( customer.position.y < -3)
		   		GetComponent<GUIText>().text = "Uh oh!";
			}	
		if(customer != null){
			// Below -30 the warning is cleared and customer goes back to its start position.
			if( customer.position.y < -30){
		   		GetComponent<GUIText>().text = string.Empty;
		   		customer.position = startpos;
			}
	}
	}
}
