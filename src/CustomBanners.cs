/*
 * Holds three banner object references; its Start and Update do nothing.
 */
using UnityEngine;

public class CustomBanners : MonoBehaviour
{
	public GameObject ads32;
	public GameObject ads50;
	public GameObject ads90;

	void Start()
	{
	}

	void Update()
	{
	}
}
