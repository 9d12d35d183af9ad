/*
 * Shows or hides a child named Image as a notification dot for one RedPointEnum type. It registers
 * with RedPointContent in Awake and unregisters when destroyed. While enabled, it listens for
 * RedPointEvent broadcasts and reacts only to those whose type matches redPointType.
 */
using UnityEngine;
using UnityEngine.UI;
using HallInterface;
using EventHandleModel;
using Tools;

namespace HallInterface
{
	public class RedPoint : MonoBehaviour {

		private Transform _Image;
		public RedPointEnum redPointType;
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		void Awake()
		{
			_Image = transform.Find("Image");
			// The dot starts hidden until an event says otherwise.
			ShowRedPoint(false);
			Register();
		}

		void OnEnable()
		{
			EventCenter.Instance.AddEventListener(HallEvent.HNHallEventID.RedPointEvent,RecieveRedPointEvent);
		}

		void OnDisable()
		{
			if(EventCenter.Instance!=null)
				EventCenter.Instance.RemoveEventListener(HallEvent.HNHallEventID.RedPointEvent,RecieveRedPointEvent);
		}

		void Register()
		{
			GameController.Instance.GetContent<RedPointContent>().Regist(redPointType,this);
		}

		void OnDestroy()
		{
			if(EventCenter.Instance!=null)
			{
                EventCenter.Instance.RemoveEventListener(HallEvent.HNHallEventID.RedPointEvent, RecieveRedPointEvent);
			}
			if(!GameController.IsQuitGame)
			{
				GameController.Instance.GetContent<RedPointContent>().Unregister(redPointType);
			}
		}

		public void ShowRedPoint(bool value)
		{
			// Looks up the child again on each call, so showing or hiding works even before Awake
			// has stored it.
			_Image = transform.Find("Image");
			_Image.gameObject.SetActive(value);
		}

		public void RecieveRedPointEvent(IEvent evt)
		{
			RedPointEvent redPointEvent = evt as RedPointEvent;
			// Every enabled dot receives every broadcast; this check leaves dots of other types
			// unchanged.
			if(redPointEvent.redPointEnum != redPointType)
				return;
			ShowRedPoint(redPointEvent.isShow);
		}
	}
}
