/*
 * Flips a card view between its "face" and "pai" children, either instantly or with an 0.8-second
 * DOTween turn. Each tween targets the Card object itself, so DOTween.IsTweening(this) and
 * Kill(this) find it. isOnTurn blocks SetOpen and DoOpen while a turn runs, and the turn's
 * completion handler restores key input and calls the stored callback once.
 */
using UnityEngine;
using System;
using DG.Tweening;
using FairyGUI;

public class Card
{
		private FairyGUI.GObject _back;
		private FairyGUI.GObject _front;

		public bool isopen;
		private Action<bool> OverAct;
        public bool isOnTurn;

		public void Init (FairyGUI.GComponent c)
		{
            
            _back = c.GetChild ("face");
			_front = c.GetChild ("pai");
			_front.visible = true;
			_back.visible = false;
			isopen = false;
            isOnTurn = false;
		}

		public bool opened {
			get{ return _front.visible;}
			set
			{
			// Kill with complete=true finishes the running turn first, so its end state and
			// completion handler apply before visibility is forced here.
			if (DOTween.IsTweening(this))
			{
				DOTween.Kill(this, true);
			}
			_front.visible = value;
			_back.visible = !value;
			}
		}


		public void SetPerspective ()
		{
		_front.displayObject.perspective = true;
		_back.displayObject.perspective = true;
		}

		public void SetOpen (bool _open)
		{
			if (isopen != _open&& !isOnTurn) {
				isopen = _open;
				_front.visible = !isopen;
				_back.visible = isopen;

				_back.rotationY = 0;
				_front.rotationY = 0;
			}

		}

		public void DoOpen (bool _open, Action<bool> _act= null)
		{

		// The request is ignored when the card is already in the wanted state or mid-turn.
		if (isopen != _open && !isOnTurn)
		{
			if (DOTween.IsTweening(this))
			{
				return;
			}

			// Key input stays off until the completion handler in Turn turns it back on.
			UIControlG.CanResponseKeyControlUITV = false;
			isopen = _open;
		
			OverAct= _act;
			Turn();
		}

	}

	public void Turn()
	{
		if (DOTween.IsTweening(this))
		{
			return;
		}

        isOnTurn = true;
        // The direction comes from what is shown now, not from isopen.
        bool toOpen = !_front.visible;

		DOTween.To(() => 0,
		 x => {

			 // x runs from 0 to 180, and the face that is not shown starts at -180. At x=90 both
			 // faces are edge-on, so swapping visibility past 90 hides the swap. For example, at
			 // x=120 when opening, back is at 120 and front at -60.
			 if (toOpen)
			 {
                _back.rotationY = x;
				 _front.rotationY = (-180) + x;
				 if (x > 90)
				 {
                     _front.visible = true;
                    _back.visible = false;
				 }
			 }
			 else
			 {
                _back.rotationY = (-180) + x;
				 _front.rotationY = x;
				 if (x > 90)
				 {
                     _front.visible = false;
                    _back.visible = true;
                 }
			 }


             
		 },180, 0.8f).SetTarget(this).SetEase(Ease.OutQuad).OnComplete(() =>
		 {
             isOnTurn = false;
             UIControlG.CanResponseKeyControlUITV = true;
            if (OverAct != null)
			{
				OverAct(isopen);
				OverAct = null;
			}


		 });

	}

}
