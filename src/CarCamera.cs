/*
 * Component whose Start and Update callbacks both have empty bodies.
 */
using Core.Utils;
using UnityEngine;

public class CarCamera : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
