#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.WinCE.Tools;

#endregion

namespace ElriLix.Geneva.Modbus
{
    /// <summary>
    /// Optimizes modbus communication about background and synchronous communication.
    /// </summary>
    ///	<remarks>
    ///	Background transaction are send in the other thread in order to make room for synchrone transition. That
    ///	thread is calle the Background Modbus thread. If no synchrone transaction needs to be send, background transaction are send
    ///	with a period that can be settled using the Period property.
    /// </remarks>
    internal class ModbusTransactionManager : IModbusTransactionManager
    {
        #region Private (instance) Fields -------------------------------------------------------------------------
        /// <summary>
        ///	Content: list of background transactions which need to be sent.
        ///	Unloading: List parcours.
        ///	Loading: Add in list.
        /// </summary>
        ///	Thanks for using Monitor as it is very fast if the locked object is not already locked.
        private readonly Object _lockRemoveList = new Object();
        private readonly Object _lockAddList = new Object();
        private readonly Object _lockBackgroundList = new Object();
        private readonly Object _lockSendTransaction = new Object();
        private readonly IModbusMasterSerial _modbus;
        private readonly byte _modbusAddress;
        private readonly string _serialPortId;
        private readonly List<ModbusTransaction> _backgroundList = new List<ModbusTransaction>();
        private readonly List<ModbusTransaction> _backgroundTransactionToRemove = new List<ModbusTransaction>();
        private readonly List<ModbusTransaction> _backgroundTransactionToAdd = new List<ModbusTransaction>();
        private bool _stop;
        #endregion // Private (instance) Fields

        #region Private (constant) Fields

        // ReSharper disable once InconsistentNaming
        private const string ClassName = "ModbusTransactionManager";

        #endregion // Private (constant) Fields

        #region Public (instance) Properties ----------------------------------------------------------------------
        /// <summary>
        /// Period used to send background transactions (in milliseconde).
        /// When the period is reached (or soon after), background transactions are sent.
        /// </summary>
        public Duration BackgroundSendingPeriod { get; set; }

        /// <summary>
        /// Logger instance
        /// </summary>
        public ILogger Logger { get; set; }

        public string SerialPortId
        {
            get { return _serialPortId; }
        }
        #endregion // Public (instance) Properties

        #region Ctor ----------------------------------------------------------------------------------------------
        /// <summary>
        ///	Constructor
        /// </summary>
        /// <param name="modbus"> This parameters contain the instance of modbus
        ///	object. This object is specially used in order to communicate with a
        ///	Modbus device. The object which implement this interface must have a
        ///	constructor which takes as parameter a string which is the connection
        ///	which we use in order to send modbus commands(ie: "COM1").
        /// </param>
        /// <param name="logger"></param>
        /// <param name="comId"></param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public ModbusTransactionManager(IModbusMasterSerial modbus, ILogger logger, string comId)
        {
            if (logger == null) throw new ArgumentNullException("logger");
            Logger = logger;
            Logger.Log(LoggerSeverity.Information, ClassName, "CTOR");
            if (modbus == null) throw new ArgumentNullException("modbus");
            _modbus = modbus;
            _serialPortId = comId;
            _modbusAddress = 1;
            BackgroundSendingPeriod = new Duration(1000, DurationUnit.ms);
        }
        #endregion // Ctor

        #region Public (instance) Methods -------------------------------------------------------------------------
        /// <summary>
        /// Using for simulation. It forces the modbus object to return the
        /// list of values given by the call to <see cref="ModbusMasterSerial.SetModbusSimulationData"/> 
        /// </summary>
        public void UseNextSimulationData()
        {
            _modbus.UseNextSimulationData();
        }

        /// <summary>
        ///	Connection of the modbus network
        /// </summary>
        public void Connect()
        {
            Logger.Log(LoggerSeverity.Information, "MODBUS", "{0}.Connect", ClassName);
            try
            {
                _modbus.Connect(_serialPortId);
            }
            catch (Exception exc)
            {
                Logger.Log(exc, "MODBUS");
                throw new ModbusConnectionException();
            }
            var threadBackgroundSending = new Thread(SendBackgroundCommands)
            {
                Name = "Modbus Trans. Mgr." + _serialPortId,
                Priority = ThreadPriority.AboveNormal,
                IsBackground = true
            };
            threadBackgroundSending.Start();
        }

        /// <summary>
        ///	Disconnect of the modbus network
        /// </summary>
        public void Disconnect()
        {
            Logger.Log(LoggerSeverity.Information, "MODBUS", "{0}.Disconnect", ClassName);
            _stop = true;
            lock (_lockBackgroundList)
            {
                _backgroundList.Clear();
            }
            _modbus.Disconnect();
        }

        public ushort[] SendSynchronousReadTransaction(ModbusReadTransaction transaction)
        {
            if (transaction == null) return null;
            ushort[] answer = null;
            transaction.Callback = modbusAnswer => answer = modbusAnswer;

            SendTransaction(transaction);

            return answer;
        }

        public bool SendSynchronousWriteTransaction(ModbusWriteTransaction transaction)
        {
            if (transaction == null) return false;

            SendTransaction(transaction);

            return transaction.LastError == ModbusError.NoError;
        }

        public void AddBackgroundTransaction(ModbusTransaction transaction)
        {
            Logger.Log(LoggerSeverity.Information, "MODBUS", "{0}.AddBackgroundTransaction: {1}", ClassName, transaction);
            lock (_lockAddList)
            {
                _backgroundTransactionToAdd.Add(transaction);
            }
        }

        public void RemoveBackgroundTransaction(ModbusTransaction transaction)
        {
            Logger.Log(LoggerSeverity.Debug, "MODBUS", "{0}.RemoveBackgroundTransaction: {1}", ClassName, transaction);
            lock (_lockRemoveList)
            {
                _backgroundTransactionToRemove.Add(transaction);
            }
        }
        #endregion // Public (instance) Methods

        #region Private (instance) Methods ------------------------------------------------------------------------
        private void SendBackgroundCommands()
        {
            Logger.Log(LoggerSeverity.Information, "MODBUS", "{0}.SendBackgroundCommands: Starting thread", ClassName);
            _stop = false;
            while (!_stop)
            {
                var tickStart = Environment.TickCount;
                lock (_lockBackgroundList)
                {
                    lock (_lockAddList)
                    {
                        foreach (var transaction in _backgroundTransactionToAdd)
                        {
                            _backgroundList.Add(transaction);
                        }
                        _backgroundTransactionToAdd.Clear();
                    }

                    lock (_lockRemoveList)
                    {
                        foreach (var transaction in _backgroundTransactionToRemove)
                        {
                            _backgroundList.Remove(transaction);
                        }
                        _backgroundTransactionToRemove.Clear();
                    }

                    foreach (var transaction in _backgroundList)
                    {
                        SendTransaction(transaction);
                    }
                }
                var durationInMs = (Environment.TickCount - tickStart);
                var pausingPeriodInMs = BackgroundSendingPeriod.Toms() - durationInMs;
                Thread.Sleep(pausingPeriodInMs < 10 ? 10 : pausingPeriodInMs);
            }
            Logger.Log(LoggerSeverity.Information, "MODBUS", "{0}.SendBackgroundCommands: Thread ended", ClassName);
        }

        private void SendTransaction(ModbusTransaction transaction)
        {
            lock (_lockSendTransaction)
            {
                var readHoldingRegistersTransaction = transaction as ReadHoldingRegistersTransaction;
                if (readHoldingRegistersTransaction != null)
                {
                    var answer = _modbus.ReadHoldingRegisters(_modbusAddress, readHoldingRegistersTransaction.StartAddress,
                        readHoldingRegistersTransaction.NumberOfRegisters);
                    readHoldingRegistersTransaction.Callback(answer);
                }
                else
                {
                    var readEntireFileTransaction = transaction as ReadEntireFileTransaction;
                    if (readEntireFileTransaction != null)
                    {
                        var answer = _modbus.ReadEntireFile(_modbusAddress, readEntireFileTransaction.FileNumber, readEntireFileTransaction.NumberOfRecordsInFile, readEntireFileTransaction.NumberOfRecordsInOneRequest);
                        readEntireFileTransaction.Callback(answer);
                    }
                    else
                    {
                        var writeEntireFileTransaction = transaction as WriteEntireFileTransaction;
                        if (writeEntireFileTransaction != null)
                        {
                            _modbus.WriteEntireFile(_modbusAddress, writeEntireFileTransaction.FileNumber, writeEntireFileTransaction.Records, writeEntireFileTransaction.NumberOfRecordsInOneRequest);
                        }
                        else
                        {
                            var writeSingleRegisterTransaction = transaction as WriteSingleRegisterTransaction;
                            if (writeSingleRegisterTransaction != null)
                            {
                                _modbus.WriteSingleRegister(_modbusAddress, writeSingleRegisterTransaction.Address, writeSingleRegisterTransaction.Value);
                            }
                            else
                            {
                                var writeMultipleRegistersTransaction = transaction as WriteMultipleRegistersTransaction;
                                if (writeMultipleRegistersTransaction != null)
                                {
                                    _modbus.WriteMultipleRegisters(_modbusAddress, writeMultipleRegistersTransaction.StartAddress, writeMultipleRegistersTransaction.Values);
                                }
                            }	
                        }
                    }
                }

                transaction.LastError = _modbus.LastError;
                if (transaction.LastError != ModbusError.NoError && transaction.LastError != ModbusError.RxTimeout)
                {
                    Logger.Log(LoggerSeverity.Error, "MODBUS", "{0}.SendTransaction {1} ERROR {2}", ClassName, transaction, transaction.LastError);
                }
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,"{0}[{1}]",ClassName,_serialPortId);
        }
        #endregion // Private (instance) Methods
    }
}
