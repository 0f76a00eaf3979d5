/*
 * Generic state machine holding one StateBase per Enum key. Add links each state back to the
 * machine so the state can reach Owner, ChangeState exits the current state and enters the new
 * one, and Update forwards to the current OnUpdate.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class KStateMachine<TOwner>
{
    private readonly TOwner owner;
    private Dictionary<Enum, StateBase> stateDictionary;

    public StateBase currentState;
    public Enum currentEnum;

    private TOwner Owner => owner;

    public KStateMachine(TOwner owner)
    {
        this.owner = owner;
        stateDictionary = new();
    }

    public class StateBase
    {
        public KStateMachine<TOwner> StateMachine;
        public TOwner Owner => StateMachine.Owner;

        public virtual void Init()
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }
    }

    public void Add(Enum key, StateBase state)
    {
        // A key that was already added makes Dictionary.Add throw before the state is linked.
        stateDictionary.Add(key, state);
        state.StateMachine = this;
    }

    public void Update()
    {
        // Update needs a prior successful ChangeState, because currentState starts null.
        currentState.OnUpdate();
    }

    public void ChangeState(Enum key)
    {
        if (currentState != null)
        {
            // OnExit runs even when the key is unknown, and the exited state then stays current.
            currentState.OnExit();
        }

        if (stateDictionary.TryGetValue(key, out var state))
        {
            currentState = state;
            currentState.OnEnter();
            currentEnum = key;
        }
    }
}
