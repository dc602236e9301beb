#!/usr/bin/env python3
"""Writes the game's XACT files: Sounds.xgs, Sound Bank.xsb and Wave Bank.xwb.

No content builder here makes XACT files, so the build (NorvoTra.csproj) runs this script.
The sound is a placeholder: one short silent wave, and one cue playing it for every name
the code plays (AudioManager.Play). The layout is the one MonoGame's AudioEngine, SoundBank
and WaveBank read (XGS format 42, XSB format 43, XWB version 46, PCM wave).

Usage: python3 make_xact.py OUTPUT_FOLDER
"""
import os
import struct
import sys

CUES = ['menu_select', 'GD_Explosion3', 'GD_Explosion4', 'GD_Smash', 'GD_SmashBig',
        'GD_CollectGumDrop', 'GD_Energy_Whip', 'GD_Hit']
WAVE_BANK = b'Wave Bank'
RATE, CHANNELS, SAMPLES = 22050, 1, 2205   # 0.1 s, 16-bit
VOLUME_0DB = 0xb4                           # XACT volume byte for 0 dB


def settings():
    """Sounds.xgs: one category ("Default"), no variables, no RPC curves, no DSP."""
    header_size = 19 + 7 * 2 + 11 * 4
    category = struct.pack('<BHHBHBB', 0xff, 0, 0, 0, 0, VOLUME_0DB, 0x02)
    cats_offset = header_size
    names_offset = cats_offset + len(category)
    head = b'XGSF' + struct.pack('<HHHIIB', 46, 42, 0, 0, 0, 1)
    head += struct.pack('<7H', 1, 0, 0, 0, 0, 0, 0)
    head += struct.pack('<11I', cats_offset, 0, 0, 0, 0, 0, names_offset, 0, 0, 0, 0)
    assert len(head) == header_size
    return head + category + b'Default\0'


def sound_bank():
    """Sound Bank.xsb: one simple cue per name, each a simple sound of track 0 in the wave bank."""
    header_size = 19 + 8 * 2 - 1 + 10 * 4 + 64
    names = b''.join(c.encode('ascii') + b'\0' for c in CUES)
    bank_names_offset = header_size
    cues_offset = bank_names_offset + 64
    sounds_offset = cues_offset + 5 * len(CUES)
    sound_size = 12
    names_offset = sounds_offset + sound_size * len(CUES)
    head = b'SDBK' + struct.pack('<HHHIIB', 46, 43, 0, 0, 0, 1)
    head += struct.pack('<HHHHBHHH', len(CUES), 0, 0, len(CUES), 1, len(CUES), len(names), 0)
    head += struct.pack('<10I', cues_offset, 0, names_offset, 0, 0, 0, bank_names_offset, 0, 0, sounds_offset)
    head += b'Sound Bank'.ljust(64, b'\0')
    assert len(head) == header_size
    cues = b''.join(struct.pack('<BI', 0, sounds_offset + i * sound_size) for i in range(len(CUES)))
    # flags (simple, no RPC, no DSP), category, volume, pitch, priority, filter, track, wave bank
    sound = struct.pack('<BHBhBHHB', 0, 0, VOLUME_0DB, 0, 0, 0, 0, 0)
    return head + WAVE_BANK.ljust(64, b'\0') + cues + sound * len(CUES) + names


def wave_bank():
    """Wave Bank.xwb: an in-memory bank holding one silent 16-bit PCM wave."""
    data = b'\0' * (SAMPLES * CHANNELS * 2)
    header_size = 12 + 5 * 8
    bank_data_size = 96
    entry_size = 24
    meta_offset = header_size + bank_data_size
    play_offset = meta_offset + entry_size
    segments = [(header_size, bank_data_size), (meta_offset, entry_size), (0, 0), (0, 0), (play_offset, len(data))]
    head = b'WBND' + struct.pack('<II', 46, 44) + b''.join(struct.pack('<II', o, n) for o, n in segments)
    bank = struct.pack('<II', 0, 1) + WAVE_BANK.ljust(64, b'\0') + struct.pack('<IIIIQ', entry_size, 0, 4, 0, 0)
    # mini wave format: codec 0 (PCM), channels, rate, block align, 16 bits
    fmt = 0 | (CHANNELS << 2) | (RATE << 5) | ((CHANNELS * 2) << 23) | (1 << 31)
    entry = struct.pack('<IIIIII', SAMPLES << 4, fmt, 0, len(data), 0, 0)
    return head + bank + entry + data


def main():
    out = sys.argv[1]
    os.makedirs(out, exist_ok=True)
    for name, content in (('Sounds.xgs', settings()), ('Sound Bank.xsb', sound_bank()),
                          ('Wave Bank.xwb', wave_bank())):
        with open(os.path.join(out, name), 'wb') as f:
            f.write(content)


if __name__ == '__main__':
    main()
