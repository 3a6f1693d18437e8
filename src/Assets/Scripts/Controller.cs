/*
 * Base for characters that face a heading kept in aspect, in whole degrees around the y axis.
 * Subclasses derive the heading from a direction with setAspect and ease toward it each step with
 * Ahead; setAspectInt sets both the heading and the rotation at once.
 */
using UnityEngine;

public class Controller : MonoBehaviour 
{

		public float speed;
		
		public float RotateSpeed;
		
		protected int aspect;
		

		void Start ()
		{
				
		}
		public virtual void initialize ()
		{
				
		}
		
		void Update ()
		{
				
		}
		public int getAspectint ()
		{
				return aspect;
		}
		public void setAspectInt (int asp)
		{
				aspect = asp;
				transform.rotation = Quaternion.Euler (transform.eulerAngles.x, asp, transform.eulerAngles.z);
		}
		protected virtual void setAspect (float vert, float hori)
		{
				// A zero direction keeps the previous heading.
				if(vert==hori&&hori==0){
			return;
		}
		// atan2 gives radians in -π..π, so this yields -90..90 in half-degree units. Positive
		// values double to 0..180 and negative ones map to 180..360. Example: vert -1 and hori -1
		// give -67.5, truncated to -67, then 360-134 = 226.
		aspect=(int)(90*Mathf.Atan2(hori,vert)/Mathf.PI);
		
		if(vert!=0||hori!=0){
			if(aspect>0){
				aspect*=2;
			}
			else if(aspect<0){
				aspect=360+2*aspect;
			}
			else{
				aspect=0;
			}
		}
		}
		
		protected virtual void Ahead ()
		{
				Quaternion target = Quaternion.Euler (0, aspect, 0);
				
				// Turns by a fraction deltaTime*RotateSpeed of the remaining angle on each call,
				// so the turn slows as it nears the target.
				transform.localRotation = Quaternion.Lerp (transform.localRotation, target, Time.deltaTime * RotateSpeed);
				
		}
}
