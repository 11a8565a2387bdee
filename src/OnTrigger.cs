/*
 * Counts level progress on 2D trigger contacts, adding to the shared AppController.LevelComplete
 * counter. A same-named object is hidden and its target is turned opaque and non-triggerable.
 * Sponge, viper and brush targets animate on every touch but add progress only once, after one
 * second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OnTrigger:MonoBehaviour
{
	SpriteRenderer ObjSprite;
	Animator Anim;
	/// <summary>
	/// Per-instance touch counts; only the first touch (count 1) adds progress.
	/// </summary>
	int i, j, spongeTouches, viperTouches, brushTouches;
	
	public virtual void Start ()
	{
	}
	
	/// <summary>
	/// Returning IEnumerator makes Unity run this as a coroutine, so the WaitForSeconds delays
	/// below can work.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter2D (Collider2D other)
	{
		if (gameObject.name == other.gameObject.name) {
			other.gameObject.SetActive (false);
			gameObject.SetActive (true);
			ObjSprite = (SpriteRenderer)GetComponent (typeof(SpriteRenderer));
			Color spriteColor = ObjSprite.color;
			spriteColor.a = 255;
			ObjSprite.color = spriteColor;
			// Disabling the collider stops later contacts, so each matched pair counts once.
			gameObject.collider2D.enabled = (false);
			AppController.LevelComplete++;

		}
		//Базет
		if (gameObject.tag == "Basket" && other.gameObject.tag == "Basket") {
			other.gameObject.SetActive (false);
			AppController.LevelComplete++;
		}
		//Губка
		if (gameObject.tag == "Sponge" && other.gameObject.name == "Sponge") {
			Anim = (Animator)gameObject.GetComponent (typeof(Animator));
			Anim.SetTrigger ("Start");
			spongeTouches++;
			if (spongeTouches == 1) {
			yield return new WaitForSeconds (1);
			AppController.LevelComplete++;
		}
			
		}
		//Очистка ваз
		if (gameObject.tag == "Viper" && other.gameObject.name == "Viper") {
			Anim = (Animator)gameObject.GetComponent (typeof(Animator));
			Anim.SetTrigger ("Start");
			viperTouches++;
			if (viperTouches == 1) {
				yield return new WaitForSeconds (1);
				AppController.LevelComplete++;
			}
		}
		//Большая щётка
		if (gameObject.tag == "Brush" && other.gameObject.name == "BigBrush") {
			Anim = (Animator)gameObject.GetComponent (typeof(Animator));
			Anim.SetTrigger ("Start");
			brushTouches++;
			if (brushTouches == 1) {
				yield return new WaitForSeconds (1);
				AppController.LevelComplete++;
			}
		}

	}
}
