/*
 * Keeps reusable objects on a stack, filled count at a time by the factory delegate at
 * construction and whenever pop finds one or fewer left (with count 5, the fifth pop adds five
 * more); push takes objects back without limit.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool<T> where T : class
{
    public delegate T Func();

    short count;
    Func create_fn;

    Stack<T> objects;

    public ObjectPool(short count, Func fn)
    {
        this.count = count;
        this.create_fn = fn;

        objects = new Stack<T>(this.count);

        allocate();
    }

    void allocate()
    {
        for (int i = 0; i < count; ++i)
        {
            objects.Push(create_fn());
        }
    }

    public T pop()
    {
        if (objects.Count <= 1)
        {
            Debug.LogWarning("low pool");

            allocate();
        }

        return objects.Pop();
    }

    public void push(T obj)
    {
        objects.Push(obj);
    }
}
