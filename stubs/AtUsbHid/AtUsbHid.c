/* Stand-in for the Registrera reader's native USB-HID driver (AtUsbHid.dll), written from the
 * program's callers (Communication/AtUsbHid.cs, RegistreraCommunicator.cs, Protocol, Version).
 * It emulates a reader of firmware A3, A6 or B1 with its state kept in memory.
 * REGISTRERA_STUB_DEVICE names a file: while it exists a reader is attached, and its first line is
 * the firmware (A3, A6, B1; anything else, e.g. "old", is not seen by this driver).
 * REGISTRERA_STUB_CARD names a file standing for a card on the reader; Cfg2Card writes into it. */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define LEN 64 /* input and output report length */
#define REC 60 /* a slot record: wire[2..61] of the last Cfg2Reg, echoed by ReadMfCfg */

static uint8_t fw, em, mf, radio, lineEnd, fmode;
static uint8_t slot[5][REC];
static uint8_t reply[LEN];
static int pending;

/* Numbered slots plus the copy slot (A6, B1). */
static int slots(void) { return fw == 3 ? 3 : fw == 6 ? 4 : 5; }

static void reset(void)
{
    static const uint8_t name[] = {0x06, 0x12, 0x11, 0x09, 0x0C, 0x0A, 0x2C}; /* "CONFIG " as HID key codes */
    int i;
    em = mf = radio = 0xFF;
    lineEnd = 0;
    fmode = fw == 3 ? 0 : 1;
    memset(slot, 0, sizeof slot);
    for (i = 0; i < slots(); i++) {
        if (fw != 3 && i == slots() - 1) {
            slot[i][0] = 1; /* copy slot: Sector type, everything else 0 */
            continue;
        }
        slot[i][10] = fw == 9 ? 14 : 9;                 /* UId, OutputLength */
        slot[i][22] = 7, slot[i][23] = 16, slot[i][24] = 4; /* Block1 0..7, 16 chars, HexLsb */
        memcpy(slot[i] + (fw == 3 ? 37 : 38), name, sizeof name); /* name "CONFIG n" */
        slot[i][(fw == 3 ? 37 : 38) + sizeof name] = 0x1E + i;
    }
}

/* Firmware byte of the attached reader, 0 when none is attached for this driver. */
static int attached(void)
{
    char line[16] = "";
    const char *path = getenv("REGISTRERA_STUB_DEVICE");
    FILE *f = path ? fopen(path, "r") : NULL;
    if (!f)
        return 0;
    if (!fgets(line, sizeof line, f))
        line[0] = 0;
    fclose(f);
    line[strcspn(line, " \t\r\n")] = 0;
    return !strcmp(line, "A3") ? 3 : !strcmp(line, "A6") ? 6 : !strcmp(line, "B1") ? 9 : 0;
}

int findHidDevice(uint32_t vid, uint32_t pid)
{
    int v = attached();
    if (!v || vid != 0x03EB || (pid != 0x201B && pid != 0x2013)) {
        errno = (int)0xE0000001; /* device not found */
        return 0;
    }
    if (v != fw)
        fw = v, reset();
    pending = 0;
    return 1;
}

void closeDevice(void) { pending = 0; }

int32_t getOutputReportLength(void) { return LEN; }

int32_t getInputReportLength(void) { return LEN; }

/* Cfg2Reg: stores the record unless the configuration mode only changes modes (4-6), then applies
 * the mode bytes that A6 and B1 send at the end of the record. */
static uint8_t cfg2reg(const uint8_t *in)
{
    int s = in[1], sec = in[10], blk = in[11];
    int off = fw == 6 ? 50 : fw == 9 ? 55 : 0; /* FunctionModeChange, ConfigurationMode, EmMfConfig */
    int fmc = off ? in[off] : 0, cm = off ? in[off + 1] : 0, val = off ? in[off + 2] : 0;
    if (s >= slots())
        return 8;
    if (cm <= 3) {
        if (in[2] == 1 && (sec == 0 || sec > 39 || blk > (sec < 32 ? 3 : 15)))
            return 5;
        memcpy(slot[s], in + 2, REC);
    }
    if (fmc)
        fmode = fmc == 1 ? 2 : 3;
    if (cm == 2 || cm == 4)
        em = val;
    if (cm == 3 || cm == 5)
        mf = val;
    return 0;
}

/* Cfg2Card: writes the active configuration to the card, or times out when there is none. */
static uint8_t card(void)
{
    const char *path = getenv("REGISTRERA_STUB_CARD");
    FILE *f;
    int i;
    if (!path || access(path, F_OK) || !(f = fopen(path, "w")))
        return 2;
    fprintf(f, "firmware %s\nem %02X\nmifare %02X\nradio %02X\nlineend %02X\nmode %02X\nrecord",
            fw == 3 ? "A3" : fw == 6 ? "A6" : "B1", em, mf, radio, lineEnd, fmode);
    for (i = 0; mf < slots() && i < REC; i++)
        fprintf(f, " %02X", slot[mf][i]);
    fputc('\n', f);
    fclose(f);
    return 0;
}

int writeData(const uint8_t *in)
{
    unsigned sum = 0;
    uint8_t st = 0, t = in[0], p0 = in[1];
    int i;
    for (i = 0; i < LEN - 2; i++)
        sum += in[i];
    memset(reply, 0, LEN);
    if (sum != (unsigned)(in[LEN - 2] << 8 | in[LEN - 1]))
        st = 1;
    else if (fw == 3 && t > 0x0A)
        st = 4;
    else
        switch (t) {
        case 0x00: st = cfg2reg(in); break;
        case 0x01: st = card(); break;
        case 0x04:
            reply[2] = fw, reply[3] = em, reply[4] = mf, reply[5] = radio, reply[6] = lineEnd, reply[7] = fmode;
            break;
        case 0x05: em = p0; break;
        case 0x06:
            if (p0 != 0xFF && p0 >= (fw == 9 ? 4 : 3))
                st = 8;
            else
                mf = p0;
            break;
        case 0x07: radio = p0; break;
        case 0x08: reset(); break;
        case 0x09:
            if (p0 >= slots())
                st = 8;
            else
                memcpy(reply + 2, slot[p0], REC);
            break;
        case 0x0A: lineEnd = p0; break;
        case 0x0C: fmode = p0; break;
        case 0x0D: em = in[1], mf = in[2], radio = in[3], lineEnd = in[4], fmode = in[5]; break;
        default: st = 4;
        }
    reply[0] = st;
    reply[1] = t;
    for (sum = 0, i = 0; i < LEN - 2; i++)
        sum += reply[i];
    reply[LEN - 2] = sum >> 8, reply[LEN - 1] = sum & 0xFF;
    pending = 1;
    return 1;
}

int readData(uint8_t *buf)
{
    if (!pending)
        return 0;
    memcpy(buf, reply, LEN);
    pending = 0;
    return 1;
}
