/*
 * Runs the main menu's bike showroom, purchases and start button. Start sets unset PlayerPrefs
 * keys "Bike1" to "Bike5" to -1 and writes "Bike0" as 0, and Alert writes i into "Bike"+i when
 * bike i is bought. Next and Previous move count through the Bike array and play the outgoing
 * bike's "BikeGo" animation. A one-second coroutine then hides that bike and restores the arrows.
 * Play loads the LevelSelection scene only when some Bike key holds the value count. Update writes
 * the selection every frame, and money is kept in the static rupees and saved under "Rupees".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	
	public GameObject LodingScreen;
	public GameObject Buble;
	public GameObject MoneyImage;
	public Text myMoney;
	public InputField playerName;
	public GameObject BikeNotPurchaseLabel;
	public GameObject[] Bike;
	public GameObject[] BuyBike;
	public GameObject MainButton,NextButton,PreviousButton,MusicOnButton,MusicOffButton;

	int count;
	int BikeUnlock;
	/// <summary>
	/// Static, so other scripts can read the balance; it is loaded from and saved to "Rupees".
	/// </summary>
	static public int rupees = 0;

	void Start () {
		
		Time.timeScale = 1f;
		PlayerPrefs.SetInt ("Music",1);
		
		// GetInt reads 0 for an unset key, which is replaced with -1. An unbought Bike3 therefore
		// holds -1, not a number that could match count.
		for (int i = 1; i < 6; i++) {
			if(PlayerPrefs.GetInt("Bike"+i) == 0)
			{
				PlayerPrefs.SetInt("Bike"+i,-1);
			}
			
		}
		
		// Only the first bike starts visible, and it starts idle.
		for (int i = 0 ; i < Bike.Length; i++)
		{
			if(i == 0)
			{
				Bike[i].SetActive(true);
				
				Bike[0].GetComponent<Animator>().SetBool("BikeGo",false);
			}
			else
			{
				Bike[i].SetActive(false);
				
			}
			
		}
		
		for(int j = 0 ; j< BuyBike.Length ; j++)
		{
			BuyBike[j].SetActive(false);
			
		}
		
		
		PreviousButton.SetActive (false);
		LodingScreen.SetActive (false);
		MusicOffButton.SetActive (false);
		BikeNotPurchaseLabel.SetActive (false);
		rupees = PlayerPrefs.GetInt ("Rupees");
		PlayerPrefs.SetInt ("Bike0",0);
		myMoney.text = "$" + rupees;
		
	}
	
	void Update () {
		
		// Stores a 1-based index, so count 2 is saved as 3.
		PlayerPrefs.SetInt ("SelectBike", count + 1);
		
	}
	
	public void Play()
	{
		
		// Bike0 is forced to 0 in Start, so count 0 always passes. For count 3, the check passes
		// once Alert has set Bike3 to 3.
		if(PlayerPrefs.GetInt("Bike1") == count || PlayerPrefs.GetInt("Bike2") == count || PlayerPrefs.GetInt("Bike3") == count || PlayerPrefs.GetInt("Bike4") == count|| PlayerPrefs.GetInt("Bike5") == count|| PlayerPrefs.GetInt("Bike0") == count)
		{
			LodingScreen.SetActive(true);
			MoneyImage.SetActive(false);
			MainButton.SetActive(false);
			NextButton.SetActive(false);
			PreviousButton.SetActive(false);
			Application.LoadLevelAsync("LevelSelection");
			
		}
		else
		{
			BikeNotPurchaseLabel.SetActive(true);
			
			StartCoroutine(BikeNoPurchase());
		}
		
	}
	
	public void MusicOn()
	{

		PlayerPrefs.SetInt ("Music",0);
		MusicOffButton.SetActive (true);
		MusicOnButton.SetActive (false);
		
	}
	
	public void MusicOff()
	{

		PlayerPrefs.SetInt ("Music", 1);

		MusicOffButton.SetActive (false);
		MusicOnButton.SetActive (true);
	}
	
	public void More()
	{
		
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=lanbevan&hl=en");
	}
	
	
	public void Next()
	{
		
		// Stops count at the last bike's index.
		if(count < Bike.Length -1)
		{
			count++;
		}
		
		// Shows only the buy button at index count, and hides it again when "Bike"+count already
		// equals count, meaning the bike is owned.
		for(int j = 0 ; j< BuyBike.Length ; j++)
		{
			if(count != 0)
			{
				if(count == j)
				{
					BuyBike[j].SetActive(true);
					if(PlayerPrefs.GetInt("Bike"+j) == j)
					{
						BuyBike[j].SetActive(false);
					}
					else 
					{
						BuyBike[j].SetActive(true);
					}
				}
				else
				{
					BuyBike[j].SetActive(false);
				}
			}
		}
		
		
		
		// The bike at count-1 plays "BikeGo" and Next1 hides it one second later. The new bike at
		// count is shown idle.
		for (int i = 0; i < Bike.Length; i++) {
			
			if(count-1 == i)
			{
				
				Bike[count-1].GetComponent<Animator>().SetBool("BikeGo",true);
				
				StartCoroutine(Next1());
			}
			else if(count == i)
			{
				
				Bike[count].GetComponent<Animator>().SetBool("BikeGo",false);
				Bike[count].SetActive(true);
				
			}
			
		}
	}
	
	IEnumerator Next1()
	{
		PreviousButton.SetActive (false);
		NextButton.SetActive (false);
		// Both arrows stay hidden for the one-second animation, so count cannot change
		// mid-transition.
		yield return new WaitForSeconds (1f);
		NextButton.SetActive (true);
		Bike [count-1].SetActive (false);
		
		PreviousButton.SetActive (true);
		// On the last bike the Next arrow stays hidden.
		if (count == Bike.Length - 1) {
			NextButton.SetActive (false);
		}
	}
	
	IEnumerator Pre1()
	{
		PreviousButton.SetActive (false);
		NextButton.SetActive (false);
		yield return new WaitForSeconds (1f);
		NextButton.SetActive (true);
		Bike [count+1].SetActive (false);
		
		PreviousButton.SetActive (true);
		if (count == 0) {
			
			PreviousButton.SetActive (false);
		}
	}
	
	public void Previous()
	{
		
		// Stops count at 0.
		if(count >= 1)
		{
			count--;
		}
		
		for(int j = 0 ; j< BuyBike.Length ; j++)
		{
			if(count != 0)
			{
				if(count == j)
				{
					BuyBike[j].SetActive(true);
					if(PlayerPrefs.GetInt("Bike"+j) == j)
					{
						BuyBike[j].SetActive(false);
					}
					else 
					{
						BuyBike[j].SetActive(true);
					}
				}
				else
				{
					BuyBike[j].SetActive(false);
				}
			}
			else
			{
				BuyBike[j].SetActive(false);
			}
		}
		
		
		for (int i = 0; i < Bike.Length; i++) {
			
			// Mirrors Next: the bike at count+1 animates out and Pre1 hides it, while the bike at
			// count appears idle.
			if(count+1 == i)
			{
				Bike[count+1].GetComponent<Animator>().SetBool("BikeGo",true);
				StartCoroutine(Pre1());
			}
			else if(count == i)
			{
				Bike[count].GetComponent<Animator>().SetBool("BikeGo",false);
				Bike[count].SetActive(true);
				
			}
			
		}
	}
	
	public void Back()
	{
		
		MainButton.SetActive (true);
		NextButton.SetActive (true);
		MoneyImage.SetActive(true);
		PreviousButton.SetActive (false);
	}
	
	public void Alert()
	{
		
		// Prices for bikes 1 to 5 are 50000, 80000, 150000, 250000 and 400000. With 90000 at count
		// 2, the balance drops to 10000 and Bike2 is set to 2. Count 0 or too little money falls
		// through to the label for one second.
		if(count == 1 && rupees >= 50000)
		{
			Buble.GetComponent<EllipsoidParticleEmitter>().emit=true;
			rupees -= 50000;
			
			
			PlayerPrefs.SetInt("Bike1",1);
			BuyBike[count].SetActive(false);
			StartCoroutine(BublePuase());
		}
		else if (count == 2 && rupees >= 80000)
		{
			
			Buble.GetComponent<EllipsoidParticleEmitter>().emit=true;
			rupees -= 80000;
			
			PlayerPrefs.SetInt("Bike2",2);
			BuyBike[count].SetActive(false);
			StartCoroutine(BublePuase());
		}
		else if (count == 3 && rupees >= 150000)
		{
			Buble.GetComponent<EllipsoidParticleEmitter>().emit=true;
			rupees -= 150000;
			
			PlayerPrefs.SetInt("Bike3",3);
			BuyBike[count].SetActive(false);
			StartCoroutine(BublePuase());
		}
		else if (count == 4 && rupees >= 250000)
		{
			
			Buble.GetComponent<EllipsoidParticleEmitter>().emit=true;
			rupees -= 250000;
			
			PlayerPrefs.SetInt("Bike4",4);
			BuyBike[count].SetActive(false);
			StartCoroutine(BublePuase());
		}
		else if (count == 5 && rupees >= 400000)
		{
			Buble.GetComponent<EllipsoidParticleEmitter>().emit=true;
			rupees -= 400000;
			
			PlayerPrefs.SetInt("Bike5",5);
			BuyBike[count].SetActive(false);
			StartCoroutine(BublePuase());
		}
		else
		{
			BikeNotPurchaseLabel.SetActive(true);
			StartCoroutine(BikeNoPurchase());
		}
		// The balance is saved and the text refreshed on every call, even when nothing was bought.
		PlayerPrefs.SetInt ("Rupees", rupees);
		myMoney.text = "$" + rupees;
	}
	
	IEnumerator BublePuase()
	{
		// Particles emit for two seconds after a purchase.
		yield return new WaitForSeconds(2);
		Buble.GetComponent<EllipsoidParticleEmitter>().emit=false;
	}
	
	IEnumerator BikeNoPurchase()
	{
		yield return new WaitForSeconds(1);
		BikeNotPurchaseLabel.SetActive(false);
	}
	
}
