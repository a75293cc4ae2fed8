/*
 * Keeps a worker count that hiring raises and firing lowers, but never below zero.
 */
using UnityEngine;

public class gameFunctions : MonoBehaviour {
	private int workerNumber;
	
	public void HireWorker(bool hire){
		if(hire) {
			workerNumber++;
		} else if(!hire && workerNumber > 0){
			workerNumber--;
		}
	}
	
	public int WorkerCount(){
		return workerNumber;
	}
	
	public void EndTurn(){
	
	}
	
	public void AddSubMoney(float money){
	
	}
	
	public void MissionPlan(){
	
	}
}
