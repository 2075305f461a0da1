/*
 * Handles bike choice in the garage. Focus events play a clip and hide the crosshair. Selecting a
 * bike checks ownership and lives before storing the id and starting the ride. A locked bike fades
 * in a buy-now prompt and dulls the showroom materials; enabling this object reverses that.
 */
using UnityEngine;
using System.Collections;

public class garageBike : MonoBehaviour {

	Animation anim;

	public Transform rootBikes;
	public tk2dSprite crossHair;
	public tk2dTextMesh buyNow;
	public GameObject mode,buyNowCall,blackOut;
	public Collider[] bikes;
	public AudioClip sound;
	
	bool canGo;
	
	public Material showRoom,Pooster,bikeSelf;
	Material material;
	public Color showroomColor,colorDull;
	
	
	public void bikeFocused(int bikeId){
		canGo = false;
		
		Root.ins.audioHandler.random.clip = sound;
		Root.ins.audioHandler.random.Play();
		crossHairDisappear ();
		
	}
	
	public void crossHairDisappear(){
		
		crossHair.color = new Color(0,0,0,0);
		
	}
	
	public void crossHairappear(){
		
		crossHair.color = new Color(1,1,1,1);	
	}
	
	public void bikeOutFocused () {
		crossHairappear ();
	}
	
	public void bikeSelected(int bikeId){
		
		checkForAvailbilty (bikeId);
		
		if(canGo){
			
			crossHair.color = new Color(1,1,1,1);
			
			
			// pass the bike id along to load it the next scene
			Root.ins.game.bikeIDUsed = bikeId;
			Root.ins.game.startRide();
			
		}

	}
	
	//making Buy now go out
	void OnEnable(){
		fadeOutBuyNow();
	}
	
	public void setEnvBlack(){
		showRoom.color = colorDull;
		Pooster.color = colorDull;
	}
	
	public void setEnvSame(){
		showRoom.color = showroomColor;
		Pooster.color = Color.white;
	}
	
	void checkForAvailbilty(int bikeId){
		
		// Bike 1 is always allowed. && binds before ||, so bikes 2 and 3 each need their own pref.
		if(bikeId == 1){
			
			canGo = true;
			
		}else if(bikeId == 2 && Root.ins.Prefs.bike2 || bikeId == 3 && Root.ins.Prefs.bike3){
			canGo = true;
		} else {
			buyNowCall.SetActive(true);
			
			// Fades in only when the prompt is fully transparent, so repeated taps don't restart
			// the fade.
			if(buyNow.color.a == 0 ){
				Root.ins.animations.fadeIn(buyNow,0.75f);
				setEnvBlack();
			}

			
		}
		
		
		// Having no lives overrides any ownership result and shows the ads window.
		if(Root.ins.game.activeLives < 1){
			Root.ins.ads.showAdsWindow();
			canGo = false;
		}

		
	}

	IEnumerator textFade(string textString){
		
		Root.ins.Bike.inGameTextBigger.text = textString;
		Root.ins.animations.fadeIn(Root.ins.Bike.inGameTextBigger,0.5f);
		yield return new WaitForSeconds(2.5f);
		Root.ins.animations.fadeOut(Root.ins.Bike.inGameTextBigger,0.25f,true);
	}
	
	public void fadeOutBuyNow(){
		
		if(buyNow != null ){
			Root.ins.animations.fadeOut(buyNow,0.01f,true);
			setEnvSame();
		}
	}
	
	public void buyNowBike(string element){
		// Starts an OpenIAB purchase for the given product id with an empty payload.
		OnePF.OpenIAB.purchaseProduct(element, string.Empty);
	}

	
	
}
