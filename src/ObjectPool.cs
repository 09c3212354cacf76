/*
 * Recycles instances cloned from a template GameObject. New pops a stored object, or instantiates
 * and initializes a fresh one when the stack is empty; Store pushes an object back for reuse.
 * Initialization runs only on creation, so a reused object comes back as it was stored, with the
 * last one stored returned first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ObjectPool<T> where T:class, new()
{
	Stack<T> m_objectStack;
	Action<T> m_initAction;

	GameObject m_objectTemplate;

	public ObjectPool(GameObject objectTemplate, Action<T> initAction)
	{
		m_objectTemplate = objectTemplate;
		m_objectStack = new Stack<T>();
		m_initAction = initAction;
	}

	public ObjectPool(int initialBufferSize, GameObject objectTemplate, Action<T> initAction)
	{
		m_objectTemplate = objectTemplate;
		m_initAction = initAction;

		m_objectStack = new Stack<T>(initialBufferSize);
		for(int i = 0; i < initialBufferSize; i++)
		{
			T newObj = GameObject.Instantiate(m_objectTemplate) as T;

			m_initAction(newObj);

			Store(newObj);
		}
	}

	/// <summary>
	/// Reads the obstacle component from the template, whatever T is.
	/// </summary>
	public IPlayerObstacle Template
	{
		get
		{
			return m_objectTemplate.GetComponent<PlayerObstacleBase>();
		}
	}

	public T New()
	{
		T newObject;

		if(m_objectStack.Count > 0)
		{
			newObject = m_objectStack.Pop();
		}
		else
		{
			newObject = GameObject.Instantiate(m_objectTemplate) as T;

			m_initAction(newObject);
		}

		return newObject;
	}

	public void Store(T obj)
	{
		m_objectStack.Push(obj);
	}
}
