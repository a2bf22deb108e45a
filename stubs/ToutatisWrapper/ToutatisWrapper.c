/*
 * Stand-in for the board's driver DLL ToutatisWrapper.dll, built into libToutatisWrapper.so beside
 * each program, for the places where a desktop run still reaches the native drivers (the service
 * start of the instrument program, PumpsContainer, EmbeddedFinalTest). This machine has no board:
 * valves, pumps, stirrer, backlight and motor calls are accepted and change nothing; ShutDown, where
 * the device powers off, ends the process; reads give neutral values (a motor stopped at position 0
 * with no alarm, no stirrer CEF, RTC battery 3 V, backlight at the level last set).
 */
#include <stdint.h>
#include <unistd.h>

/* St6470 status read by GetStatus (0xD0) or GetParam of STATUS (0x39): alarm flags (active low)
 * inactive, motor stopped, not busy, switch not reached. */
#define MOTOR_STATUS_IDLE 0x7E02

static int32_t backlightLevel = 100;

void SetElectrovalve(int32_t location, int32_t position) { (void)location; (void)position; }
uint8_t Drive(int32_t identifier, uint8_t activate) { (void)identifier; (void)activate; return 1; }

uint8_t OpenMotorDriver(void) { return 1; }
void CloseMotorDriver(void) { }
uint8_t SendCommandToMotor(uint8_t command, int32_t arg, int32_t *answer)
{
    (void)arg;
    *answer = (command == 0xD0 || command == 0x39) ? MOTOR_STATUS_IDLE : 0;
    return 1;
}

void SetStirrerSpeed(int32_t stirrerSpeedPercent) { (void)stirrerSpeedPercent; }
void SetStirrerType(int32_t stirrerChoice) { (void)stirrerChoice; }
int32_t GetStirrerType(void) { return 0; }
int32_t GetStirrerCEF(void) { return 0; }

uint8_t RestartDevice(void) { return 0; }
void ShutDown(void) { _exit(0); }

int32_t SetBacklight(int32_t backlightLevelPercent) { backlightLevel = backlightLevelPercent; return 1; }
int32_t GetBacklight(void) { return backlightLevel; }
int32_t BacklightONOFF(int32_t on) { (void)on; return 1; }

int32_t ReadOSVersion(uint8_t *osVersion) { (void)osVersion; return 0; }
int32_t GetRTCBatteryValue(void) { return 3000; }
